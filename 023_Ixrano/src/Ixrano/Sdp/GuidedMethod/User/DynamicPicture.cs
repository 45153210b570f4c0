/*
 * Shows a set of picture items whose measurements are refreshed by IO readers and
 * reader-activators, all of them keyed by name. When the model has a current step, the constructor
 * runs Initialize. Results arrive through OnReadRequestPerformed and OnActivateRequestPerformed,
 * which copy the measurement onto the item with the same IO name. Activate and Deactivate pass a
 * request to the activator that owns the activatable. Dispose runs Cleanup, which stops each
 * reader and activator, detaches these handlers and disposes whatever implements IDisposable.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using Ixrano.Sdp.ECU;


namespace Ixrano.Sdp.GuidedMethod.User
{
    public unsafe partial class DynamicPicture : IDisposable
    {
        private GuidedMethodModelWrapper _model;
        private string _imageName;
        private Dictionary<string, IIOReader> _ioReaders;
        private ObservableCollection<DynamicPictureItem> _items;
        private Dictionary<string, ISpecificService> _services;
        private Dictionary<string, IIOReaderActivator> _activators;

        public static string WorkingDirectory;

        private IIOReaderActivator _ioReaderActivator;

        static DynamicPicture()
        {
            // Runs once, before the type is first used, so Application.Current and its
            // "WorkingDirectory" property must already exist at that point.
            WorkingDirectory = System.Windows.Application.Current.Properties["WorkingDirectory"].ToString();
        }

        public DynamicPicture(GuidedMethodModelWrapper model)
        {
            _model = model;
            _items = new ObservableCollection<DynamicPictureItem>();
            _services = new Dictionary<string, ISpecificService>();

            _ioReaders = new Dictionary<string, IIOReader>();
            _activators = new Dictionary<string, IIOReaderActivator>();

            // Without a current step the collections stay empty and the constructor never sets the
            // image name, so IsEmpty is true.
            if (_model.CurrentStep != null)
            {
                Initialize();
            }
        }

        private void Cleanup()
        {
            // Each reader is stopped before its handler is detached and it is disposed; readers
            // that are not IDisposable are only stopped and detached.
            foreach (KeyValuePair<string, IIOReader> kvp in _ioReaders)
            {
                kvp.Value.StopReading();
                kvp.Value.ReadRequestPerformed -= OnReadRequestPerformed;

                if (kvp.Value is IDisposable)
                {
                    ((IDisposable)kvp.Value).Dispose();
                }
            }

            foreach (KeyValuePair<string, IIOReaderActivator> kvp in _activators)
            {
                kvp.Value.StopReading();
                kvp.Value.Updated -= OnActivateRequestPerformed;
                // ResetAllPins runs after the handler is detached, so any update it raises no
                // longer reaches the items.
                kvp.Value.ResetAllPins();

                if (kvp.Value is IDisposable)
                {
                    ((IDisposable)kvp.Value).Dispose();
                }
            }
        }

        public GuidedMethodModelWrapper Model
        {
            get { return _model; }
        }

        public string ImageName
        {
            get { return _imageName; }
        }

        /// <summary>
        /// Depends only on the image name, not on how many items there are.
        /// </summary>
        public bool IsEmpty
        {
            get { return string.IsNullOrEmpty(_imageName); }
        }

        public ObservableCollection<DynamicPictureItem> Items
        {
            get { return _items; }
        }

        public Dictionary<string, IIOReaderActivator> Activators
        {
            get { return _activators; }
        }

        /// <summary>
        /// Only the first activator whose Activatables contains the argument is used; if no
        /// activator holds it, nothing happens.
        /// </summary>
        public void Activate(IActivatable a_activatable)
        {
            foreach (IIOReaderActivator activator in _activators.Values)
            {
                if (activator.Activatables.Contains(a_activatable))
                {
                    activator.Activate(a_activatable);
                    break;
                }
            }
        }


        public void Deactivate(IActivatable a_activatable)
        {
            foreach (IIOReaderActivator activator in _activators.Values)
            {
                if (activator.Activatables.Contains(a_activatable))
                {
                    // The pin is reset by the IO name of the activatable's service, on the
                    // activator that owns it.
                    activator.ResetPin(a_activatable.IOService.IO.Name);
                    break;
                }
            }
        }


        public override string ToString()
        {
            System.Text.StringBuilder strb = new System.Text.StringBuilder(128);

            // With no image name the result is "Empty" even if items exist; otherwise two items
            // printing "A" and "B" give "Items { A, B }".
            if (string.IsNullOrEmpty(_imageName))
            {
                strb.Append("Empty");
            }
            else
            {
                strb.Append("Items { ");
                int number = 0;
                foreach (DynamicPictureItem item in _items)
                {
                    if (number != 0)
                    {
                        strb.Append(", ");
                    }
                    strb.Append(item.ToString());
                    number++;
                }
                strb.Append(" }");
            }

            return strb.ToString();
        }

        private void OnReadRequestPerformed(object sender, ReadRequestEventArgs e)
        {
            // Failed reads are ignored, and only the first item with a matching IO name gets the
            // measurement.
            if (e.IsOK)
            {
                string ioName = e.IOService.IO.Name;
                foreach (DynamicPictureItem item in _items)
                {
                    if (item.IOService.IO.Name == ioName)
                    {
                        item.Measurement = e.Measurement;
                        break;
                    }
                }
            }
        }

        private void OnActivateRequestPerformed(object sender, ReadActivateEventArgs e)
        {
            if (e != null && e.Activatable != null)
            {
                string ioName = e.Activatable.IOService.IO.Name;
                foreach (DynamicPictureItem item in _items)
                {
                    // Items without an IOService are skipped; the value comes from the activatable
                    // itself, not from the event sender.
                    if (item.IOService != null && item.IOService.IO.Name == ioName)
                    {
                        item.Measurement = e.Activatable.Measurement;
                        break;
                    }
                }
            }
        }

        #region IDisposable Members

        /// <summary>
        /// Cleanup runs whichever value the flag has.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.Cleanup();
            }
            else
            {
                this.Cleanup();
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
    }

}
