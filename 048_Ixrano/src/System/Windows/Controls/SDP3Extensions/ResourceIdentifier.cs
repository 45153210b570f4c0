/*
 * Holds one placeholder key together with where its value is resolved from, plus the UI culture of
 * the thread that created it.
 */
using System.Globalization;

namespace System.Windows.Controls.SDP3Extensions
{
    class ResourceIdentifier
    {
        protected ResourceIdentifier(string key, ResourcesLocation location, CultureInfo culture)
        {
            this.Key = key;
            this.ResourcesLocation = location;
            this.Culture = culture;
        }

        /// <summary>
        /// Both public constructors capture CurrentUICulture at creation time; the key-only one
        /// defaults to LocalResource.
        /// </summary>
        public ResourceIdentifier(string key, ResourcesLocation location) :
            this(key, location, System.Threading.Thread.CurrentThread.CurrentUICulture)
        {
        }

        public ResourceIdentifier(string key) :
            this(key, ResourcesLocation.LocalResource, System.Threading.Thread.CurrentThread.CurrentUICulture)
        {
        }

        public CultureInfo Culture { get; private set; }

        public string Key { get; private set; }

        public ResourcesLocation ResourcesLocation { get; private set; }
    }
}
