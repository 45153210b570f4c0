/*
 * A WPF binding converter that turns an observable collection of IOs into a new collection of only
 * those that can be read and have a display name. A null input gives an empty collection.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Data;
using Ixrano.Sdp.Ecu.Facade;
using Ixrano.Sdp.Ecu.Facade.Resource;
using IIO = Ixrano.Sdp.Ecu.Facade.IIO;

namespace Ixrano.Sdp.Product.UI
{
    public class IoToFilteredIoConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            Collection<IIO> filteredIo = new Collection<IIO>();
            if (value != null)
            {
                ObservableCollection<IIO> ios = value as ObservableCollection<IIO>;
                foreach(IIO iio in ios)
                {
                    // An IO qualifies if it has user data, a non-empty presentation name, read
                    // enabled on that data and at least one service whose CommandType is "readIO".
                    if (iio.SdpUserData != null && !string.IsNullOrEmpty( iio.Io.NamePresentation))
                    {
                        foreach (IIOService service in iio.Io.IOServiceList)
                        {
                            if( iio.SdpUserData.IsRead && service.CommandType == "readIO")
                            {
                                filteredIo.Add(iio);
                                // Stops after the first matching service, so each IO is added at
                                // most once.
                                break;
                            }
                        }
                    }
                }
            }
            return filteredIo;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return System.Windows.DependencyProperty.UnsetValue;
        }

        #endregion
    }
}
