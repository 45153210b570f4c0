/*
 * Hosts a WebBrowser and shows HTML fragments in it: each fragment is wrapped in header and footer
 * templates from the "UserFramework" resources, and the browser navigates to the resulting string.
 * In BuildAndNavigateToHTML, BuildContent takes font, flow direction and language either from the
 * nearest ancestor Control or from this control, fills the template placeholders and frames the
 * fragment. The inner browser's Navigating event is forwarded through this control's own
 * Navigating event, but only between Loaded and Unloaded, because the subscription is added and
 * removed in those handlers.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.SDP3Extensions;
using System.Windows.Media;
using System.Windows.Navigation;

namespace Ixrano.Sdp.UserFramework.UI
{
    public partial class SDP3WebBrowser : UserControl
    {
        /// <summary>
        /// True by default, so the font set in the constructor is ignored unless this is cleared.
        /// BgColor and IsScrollable are always taken from this control.
        /// </summary>
        private bool _derivePropertiesFromParentControl = true;
        private bool _wrapTextForReadability;

        public SDP3WebBrowser()
        {
            this.InitializeComponent();

            this.FontFamily = new FontFamily("Tahoma");
            this.FontSize = 11;
            this.BgColor = "White";
            this.IsScrollable = true;
            this.ContentHeader = String.Empty;
            this.ContentFooter = String.Empty;
        }

        public String BgColor { get; set; }

        public Boolean IsScrollable { get; set; }

        public String AddStyle { get; set; }

        public String ContentHeader { get; set; }

        public String ContentFooter { get; set; }

        public Boolean DerivePropertiesFromParentControl
        {
            get { return _derivePropertiesFromParentControl; }
            set { _derivePropertiesFromParentControl = value; }
        }

        public Boolean WrapTextForReadability
        {
            get { return _wrapTextForReadability; }
            set { _wrapTextForReadability = value; }
        }

        public WebBrowser Browser
        {
            get { return browser; }
        }

        public Object Document
        {
            get { return browser.Document; }
        }

        public event NavigatingCancelEventHandler Navigating;

        /// <summary>
        /// Passes the inner browser as sender along with the same event args, so a subscriber that
        /// sets e.Cancel stops the navigation.
        /// </summary>
        private void browser_Navigating(Object sender, NavigatingCancelEventArgs e)
        {
            if (Navigating != null)
            {
                this.Navigating(sender, e);
            }
        }

        public void BuildAndNavigateToHTML(String htmlsnippet)
        {
            var completeDoc = BuildContent(htmlsnippet);
            browser.NavigateToString(completeDoc);
        }

        /// <summary>
        /// Walks up the logical Parent chain, starting above thisElement, and returns the first
        /// ancestor that is a Control; elements that are not Controls are skipped by recursing.
        /// Throws as soon as an element has no FrameworkElement parent, for example before this
        /// control is placed in a tree.
        /// </summary>
        private Control GetParentControl(FrameworkElement thisElement)
        {
            if (thisElement == null)
            {
                throw new ArgumentNullException();
            }

            var parent = thisElement.Parent as FrameworkElement;

            if (parent == null)
            {
                throw new Exception("Unexpected error: WebBrowser has to be placed and shown in a control (\"Control\" based UI element)");
            }

            var control = parent as Control;
            if (control != null)
            {
                return control;
            }

            return GetParentControl(parent);
        }

        private String BuildContent(String htmltobeinserted)
        {
            var sb = new StringBuilder();

            FontFamily fontFamily;
            double fontSize;
            String flowDirection;
            System.Windows.Markup.XmlLanguage language;

            if (_derivePropertiesFromParentControl)
            {
                var control = GetParentControl(this);
                fontFamily = control.FontFamily;
                fontSize = control.FontSize;
                // Any direction other than LeftToRight maps to "rtl".
                flowDirection = control.FlowDirection == FlowDirection.LeftToRight ? "ltr" : "rtl";
                language = control.Language;
            }
            else
            {
                fontFamily = this.FontFamily;
                fontSize = this.FontSize;
                flowDirection = this.FlowDirection == FlowDirection.LeftToRight ? "ltr" : "rtl";
                language = this.Language;
            }

            //retrieve html header and footer templates
            var headerhtmlfrompath = UIResources.Get<String>("UserFramework", "HtmlHeader");
            // Get returns null for a missing key, and the first Replace on a null template then
            // throws a NullReferenceException.
            var footerhtmlfrompath = UIResources.Get<String>("UserFramework", "HtmlFooter");

            //preppare values
            var sbfamily = new StringBuilder();
            sbfamily.Append("\'");
            var family = fontFamily.Source;
            // Each comma becomes quote-comma-quote, so every family name ends up quoted once the
            // whole is wrapped: "Tahoma, Arial" becomes 'Tahoma',' Arial', keeping the space after
            // the comma.
            family = family.Replace(",", "','");
            sbfamily.Append(family);
            sbfamily.Append("\'");

            headerhtmlfrompath = headerhtmlfrompath.Replace("%fontfamily_placeholder%", sbfamily.ToString());
            headerhtmlfrompath = headerhtmlfrompath.Replace("%fontsize_placeholder%", fontSize.ToString());

            if (this.IsScrollable)
            {
                headerhtmlfrompath = headerhtmlfrompath.Replace("%scroll_placeholder%", "YES");
            }
            else
            {
                headerhtmlfrompath = headerhtmlfrompath.Replace("%scroll_placeholder%", "NO");
            }

            // String.Replace with a null replacement removes the placeholder, so a null BgColor or
            // AddStyle leaves that spot empty.
            headerhtmlfrompath = headerhtmlfrompath.Replace("%bgcolor_placeholder%", this.BgColor);
            // replace Flow Direction and Language tags.
            headerhtmlfrompath = headerhtmlfrompath.Replace("%flowdirection_placeholder%", flowDirection);
            headerhtmlfrompath = headerhtmlfrompath.Replace("%language_placeholder%", language.IetfLanguageTag);
            // insert added style.
            headerhtmlfrompath = headerhtmlfrompath.Replace("%addedStyle_placeholder%", this.AddStyle);

            // insert header and footer
            String contentheader = String.Empty;
            String contentfooter = this.ContentFooter;

            // The wrap header goes before ContentHeader and the wrap footer after ContentFooter,
            // so the wrapping markup encloses the caller's header, the fragment and the footer. A
            // missing wrap resource appends nothing, since += null adds no text.
            if (this.WrapTextForReadability)
            {
                var wrapOnHeader = UIResources.Get<String>("UserFramework", "WrapUsingTableHeader");
                contentheader += wrapOnHeader;

                var wrapOnFooter = UIResources.Get<String>("UserFramework", "WrapUsingTableFooter");
                contentfooter += wrapOnFooter;
            }

            contentheader += this.ContentHeader;

            headerhtmlfrompath = headerhtmlfrompath.Replace("%contentheader_placeholder%", contentheader);
            footerhtmlfrompath = footerhtmlfrompath.Replace("%contentfooter_placeholder%", contentfooter);

            //build html
            sb.Append(headerhtmlfrompath);
            // The fragment is inserted as is, without escaping.
            sb.Append(htmltobeinserted);
            sb.Append(footerhtmlfrompath);

            return sb.ToString();
        }

        #region Event Registration

        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            browser.Navigating -= browser_Navigating;
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            browser.Navigating += browser_Navigating;
        }

        #endregion
    }
}
