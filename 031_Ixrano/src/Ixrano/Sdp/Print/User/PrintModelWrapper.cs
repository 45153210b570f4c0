/*
 * Holds one shared print model, created on the first Instance call and returned on every later
 * one, and exposes the folder that saving a print starts in. Setting that folder raises
 * PropertyChanged through ModelWrapper so bound views can refresh.
 */
using System;
using System.IO;
using System.Windows;
using Ixrano.Sdp.UserFramework.User;

namespace Ixrano.Sdp.Print.User
{
    public class PrintModelWrapper : ModelWrapper
    {
        unsafe private lh.LogHandlerFactory* _lhf;
        unsafe private lh.ILogHandler* _lh;
        
        private static PrintModelWrapper _instance = null;

        public static PrintModelWrapper Instance()
        {
            if (_instance == null)
                _instance = new PrintModelWrapper();

            return _instance;
        }

        private string _saveFilePath;

        /// <summary>
        /// Folder that saving a print starts in: the last folder set while it exists, else the user's documents.
        /// </summary>
        public string SaveFilePath
        {
            get
            {
                if (String.IsNullOrEmpty(_saveFilePath) || !Directory.Exists(_saveFilePath))
                {
                    return Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
                }
                return _saveFilePath;
            }
            set
            {
                // The raw value is stored even when the folder is missing: setting a folder that
                // does not exist yet makes the getter return My Documents, and once that folder is
                // created the getter returns the stored path.
                _saveFilePath = value;
                NotifyPropertyChanged("SaveFilePath");
            }
        }

    }
}
