/*
 * Lets the user save the current list of logged IOs to an XML file and load such a list back,
 * using Windows file dialogs that open in a shared folder for the machine. The constructor fixes
 * and creates that folder and starts with an empty Ios collection, which callers fill before
 * saving. Saving reduces each IO to a CanIoPair made of its server's CAN address and its IO name,
 * then writes the pairs through XmlSerializer. Opening reads the same shape back and returns the
 * pairs without rebuilding IIO objects. Both methods replace the Serializer property, so it holds
 * whichever file was handled last.
 */
using System;
using System.IO;
using System.Windows;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.ObjectModel;
using System.Collections.Generic;


// MIROTO Framework
using Ixrano.Sdp.Ecu.Facade;
using Ixrano.Sdp.Product.UI.Serializer;
using Microsoft.Win32;


namespace Ixrano.Sdp.Product.UI
{
    public class IoLoggerConfiguration
    {
        private string _storagePath;

        public ObservableCollection<IIO> Ios { get; set; }
        private IoLoggerConfigurationSerializer Serializer { get; set; }

        public IoLoggerConfiguration()
        {
            // CommonApplicationData is shared by all users, so a configuration saved under one
            // Windows account can be opened under another.
            _storagePath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData);
            _storagePath += @"\Ixrano\MIROTO\IoLoggerConfiguration";
            // CreateDirectory also creates any missing parent folders, so both dialogs can open in
            // this path on first run.
            if (!System.IO.Directory.Exists(_storagePath))
            {
                System.IO.Directory.CreateDirectory(_storagePath);
            }
            Ios = new ObservableCollection<IIO>();     
        }

        public bool SaveConfiguration()
        {
            string vin = Ixrano.Sdp.Product.Factory.GetIBSManager().GetProduct().VehicleIdentificationNo;
            string space = " ";
            DateTime dt = DateTime.Now;
            // The timestamp pattern has no colons, which Windows forbids in file names, and gives
            // one suggested name per second for the same vehicle.
            string filename = vin + space + dt.ToString("yyyy-MM-dd HHmmss") + ".xml";
            SaveFileDialog saveFileFialog = new SaveFileDialog()
            {
                Filter = "*.xml|*.xml|(*.*)|*.*",
                RestoreDirectory = true,
                InitialDirectory = _storagePath,
                FileName = filename,
                OverwritePrompt = true,
                AddExtension = true,
            };

            // Passing the main window as owner keeps the dialog modal over it. If the user
            // cancels, nothing is written and the method still returns true, and any I/O or
            // serialization exception reaches the caller.
            if (saveFileFialog.ShowDialog(System.Windows.Application.Current.MainWindow) == true)
            {
                FileInfo fileInfo = new FileInfo(saveFileFialog.FileName);

                //Create a new file     
                if (!string.IsNullOrEmpty(fileInfo.FullName))
                {
                    using (StreamWriter sw = new StreamWriter(fileInfo.FullName))
                    {
                        Serializer = new IoLoggerConfigurationSerializer();
                        Serializer.CanIoPair = new List<CanIoPair>();

                        // Only the server's CAN address and the IO name are kept for each entry,
                        // in the order of the Ios collection.
                        foreach (IIO io in Ios)
                        {
                            Serializer.CanIoPair.Add(new CanIoPair { ServerAddress = io.SdpServer.CanAddress,
                                                                                                IoName = io.Io.Name });
                        }

                        // Create an Xml serializaer for the SerializableClass type
                        XmlSerializer xmlSer = new XmlSerializer(typeof(IoLoggerConfigurationSerializer));

                        // Serialize The Specified Object, and write the XML document
                        // to a file using the specified TextWriter.
                        xmlSer.Serialize(sw, Serializer);
                        sw.Close();
                    }
                }
            }
            return true;
            
        }

        /// <summary>
        /// Open and read an existing configuration file, return a list with the CAN address and IO name pairs.
        /// </summary>
        /// <returns></returns>
        public List<CanIoPair> OpenConfiguration()
        {
            try
            {
                string filename = string.Empty;

                OpenFileDialog openFileDialog = new OpenFileDialog()
                {
                    Filter = "*.xml|*.xml|(*.*)|*.*",
                    RestoreDirectory = true,
                    InitialDirectory = _storagePath,
                    ValidateNames = true,
                    FileName = filename,
                };
                
                // The result is null if the dialog is cancelled, if the file does not deserialize
                // to IoLoggerConfigurationSerializer, or, through the catch below, on any read or
                // XML error. Callers must treat null as no configuration loaded.
                if (openFileDialog.ShowDialog() == true)
                {
                    FileInfo fileInfo = new FileInfo(openFileDialog.FileName);

                    if (!string.IsNullOrEmpty(fileInfo.FullName))
                    {
                        using (StreamReader sr = new StreamReader(fileInfo.FullName)) 
                        {
                            // Create an Xml serializaer for the IoLoggerConfigurationSerializer type
                            XmlSerializer xmlSer = new XmlSerializer(typeof(IoLoggerConfigurationSerializer));

                            Serializer = xmlSer.Deserialize(sr) as IoLoggerConfigurationSerializer;
                            return Serializer?.CanIoPair;
                        }
                    }
                }
                return null;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
