/*
 * Keeps an observable list of StepPictureItem entries for one guided-method step and fills it from
 * callbacks of IO readers and reader activators held in string-keyed dictionaries. Activators are
 * looked up by CAN address. Read results go through OnReadRequestPerformed, which hands them to
 * the application dispatcher before ReadRequestPerformed updates or appends an item. Activator
 * updates and newly added activatables update or append items directly. Dispose calls
 * Uninitialize, which stops every reader and activator, detaches the handlers and disposes those
 * that implement IDisposable.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Collections.Specialized;
using Ixrano.Sdp.ECU;
using System.Text;
using System.Windows.Threading;

namespace Ixrano.Sdp.GuidedMethod.User
{
    /// <summary>
    /// This class represents a picture for a step. In the current Guided method
    /// implementation Picutures are hardlinked to each step but in the future it may
    /// be possible that several steps share the same picture so we therfore have a 
    /// separate class for pictures.
    /// </summary>
    public unsafe partial class StepPicture : IDisposable
    {
        /// <summary>
        /// Working directory
        /// </summary>
        public static string WorkingDirectory
            = System.Windows.Application.Current.Properties["WorkingDirectory"].ToString();


        // Members
        private GuidedMethodModelWrapper _model;
        private string _imageName;

        private Dictionary<string, IIOReader> _ioReaders;
        private ObservableCollection<StepPictureItem> _items;

        private Dictionary<string, ISpecificService> _services;

        private Dictionary<string, IIOReaderActivator> _activators;
        private ISpecificServiceReaderActivator _specificServiceReaderActivator;

        /// <summary>
        /// Constructor.
        /// </summary>
        public StepPicture(GuidedMethodModelWrapper model)
        {
            // All four collections are created before Initialize runs, and Initialize runs only
            // when the model has a current step; otherwise the picture stays empty with no readers
            // or activators.
            _model = model;
            _items = new ObservableCollection<StepPictureItem>();
            _services = new Dictionary<string, ISpecificService>();
            _ioReaders = new Dictionary<string, IIOReader>();
            _activators = new Dictionary<string, IIOReaderActivator>();

            if (null != _model.CurrentStep)
            {
                Initialize();
            }
        }

        private void Uninitialize()
        {
            // Each reader is stopped before its ReadRequestPerformed handler is removed, and it is
            // disposed only if it implements IDisposable.
            foreach (KeyValuePair<string, IIOReader> kvp in _ioReaders)
            {
                kvp.Value.StopReading();
                kvp.Value.ReadRequestPerformed -= OnReadRequestPerformed;
                if (kvp.Value is IDisposable)
                {
                    (kvp.Value as IDisposable).Dispose();
                }
            }

            foreach (KeyValuePair<string, IIOReaderActivator> kvp in _activators)
            {
                IIOReaderActivator activator = kvp.Value;

                // After reading stops and both handlers are detached, ResetAllPins clears the
                // activator's pins, so no item is changed by this reset.
                activator.StopReading();
                activator.Updated -= OnActivateRequestPerformed;
                activator.Activatables.CollectionChanged -= ActivatablesChanged;
                activator.ResetAllPins();

                if (activator is IDisposable)
                {
                    (activator as IDisposable).Dispose();
                }
            }
        }

        #region Public/Internal Properties

        /// <summary>
        /// Reference to the model that this picture belongs to. It
        /// is also where we have the steps that identifies this picture.
        /// </summary>
        public GuidedMethodModelWrapper Model
        {
            get { return _model; }
        }

        /// <summary>
        /// Name of the image file relative to the current working directory/__picture.
        /// </summary>
        public string ImageName
        {
            get { return _imageName; }
        }

        /// <summary>
        /// True if this is an empty picture, i.e. does not contain
        /// image or items.
        /// </summary>
        public bool IsEmpty
        {
            // Depends only on the image name: with a null or empty name the picture counts as
            // empty even if Items holds entries.
            get { return String.IsNullOrEmpty(_imageName); }
        }

        public Dictionary<string, IIOReaderActivator> Activators
        {
            get { return _activators; }
        }

        public ISpecificServiceReaderActivator SpecificServiceReaderActivator
        {
            get { return _specificServiceReaderActivator; }
        }

        public ObservableCollection<StepPictureItem> Items
        {
            get { return _items; }
        }

        public void Deactivate(IActivatable a)
        {
            // Does nothing unless an activator exists for the CAN address and already holds this
            // activatable; the pin is then reset by its IO name.
            if (_activators.ContainsKey(a.CANaddress))
            {
                IIOReaderActivator activator = _activators[a.CANaddress];
                if (activator.Activatables.Contains(a))
                {
                    activator.ResetPin(a.IOService.IO.Name);
                }
            }
        }

        #endregion Public/Internal Properties

        /// <summary>
        /// Converts the object instance to a text representation.
        /// </summary>
        /// <returns>String.</returns>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder(128);

            // Gives "Empty" when there is no image name; otherwise, for two items a and b, the
            // result is "Items { a, b }".
            if (String.IsNullOrEmpty(_imageName))
            {
                sb.Append("Empty");
            }
            else
            {
                sb.Append("Items { ");
                int i = 0;
                foreach (StepPictureItem item in _items)
                {
                    if (i > 0) sb.Append(", ");
                    sb.Append(item.ToString());
                    ++i;
                }
                sb.Append(" }");
            }

            return sb.ToString();
        }

        private void OnReadRequestPerformed(object sender, ReadRequestEventArgs e)
        {
            System.Windows.Application app = System.Windows.Application.Current;

            // The call is forwarded synchronously at Normal priority only when an application
            // exists and the caller lacks dispatcher access; otherwise this method does nothing
            // with the event.
            if (null != app && !app.CheckAccess())
            {
                app.Dispatcher.Invoke(DispatcherPriority.Normal, new Perform(ReadRequestPerformed), e);
            }
        }

        private void ReadRequestPerformed(ReadRequestEventArgs e)
        {
            // Failed reads are ignored. Items are matched by IO name: the first item whose IO
            // service has the same name gets the new measurement, and the method returns.
            if (e.IsOK)
            {
                String ioName = e.IOService.IO.Name;

                foreach (StepPictureItem i in _items)
                {
                    if (null != i.IOService && i.IOService.IO.Name == ioName)
                    {
                        i.Measurement = e.Measurement;
                        return;
                    }
                }

                // With no matching item, a new one is appended, paired with the specific service
                // registered under that IO name, or with null if none is registered.
                ISpecificService specificService = null;

                if (_services.ContainsKey(ioName))
                {
                    specificService = _services[ioName];
                }

                _items.Add(new StepPictureItem(specificService, e.IOService, e.Measurement));
            }
        }

        private void OnActivateRequestPerformed(object sender, ReadActivateEventArgs e)
        {
            // Uses the same match-or-append pattern by IO name, but the new item wraps the
            // activatable itself and takes its current measurement.
            if (null != e && null != e.Activatable)
            {
                String ioName = e.Activatable.IOService.IO.Name;

                foreach (StepPictureItem i in _items)

                {
                    if (null != i.IOService && i.IOService.IO.Name == ioName)
                    {
                        i.Measurement = e.Activatable.Measurement;
                        return;
                    }
                }

                _items.Add(new StepPictureItem(e.Activatable, e.Activatable.IOService, e.Activatable.Measurement));
            }
        }

        private void ActivatablesChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // When any activatables are added to a newly created activator
            // we will add them to our items so that they can be deactivated.
            if (null != e.NewItems)
            {
                // Only additions are handled. Each new activatable whose CAN address maps to a
                // non-null activator gets a fresh item with no measurement, so it can later be
                // passed to Deactivate.
                foreach (IActivatable a in e.NewItems)
                {
                    IIOReaderActivator activator = _activators[a.CANaddress];
                    if (null != activator)
                    {
                        _items.Add(new StepPictureItem(a, a.IOService));
                    }
                }
            }
        }

        protected virtual void Dispose(bool disposing)
        {
            // Both branches run the same cleanup, so a finalizer-driven call also unhooks and
            // stops the readers and activators.
            if (disposing)
            {
                Uninitialize();
            }
            else
            {
                Uninitialize();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    };
}
