/*
 * Translates a non-empty string key into the text that MessageMap holds for it, or gives the key
 * back unchanged when the map has no entry. A missing map, or a value that is null, empty or not a
 * string, throws. Converting back always throws NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Data;

namespace Ixrano.VCIConfigurator.Application.Resources.Converters
{
    [ValueConversion(typeof(string), typeof(string))]
    public class TextEnumToGUITextConverter
           : IValueConverter
    {
        public IDictionary<string,string> MessageMap { get; set; }

        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (MessageMap == null)
                throw new ApplicationException("No MessageMap provided for translation!");

            var messageId = value as string;
            if (String.IsNullOrEmpty(messageId))
                throw new ApplicationException("Message id has to be a non-empty key!");

            string translatedMessage = null;
            bool messageFound = MessageMap.TryGetValue(messageId, out translatedMessage);
            // A key with no entry, such as "Unknown", is returned as it came in, so the UI shows
            // the raw key.
            return messageFound ? MessageMap[messageId] : value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException("Conversion back not supported");
        }

        #endregion
    }
}
