using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Markup;
using System.IO;
using System.Xml;
using System.Reflection;

using Ixrano.Sdp.LogHandler;
using Ixrano.Sdp.UserFramework.UI;
using Ixrano.Sdp.UserFramework.UI.Helpers;

namespace System.Windows.Controls.SDP3Extensions
{
    /// <summary>
    /// Support for showing WPF controls such as FlowDocumentScrollViewer and FlowDocumentReader with a font and fontsize.
    /// XAML do not support that directly as it is one of the properties that are not inherited for controls.
    /// White background will be used (fixed).
    /// </summary>
    /// <remarks>
    /// The base class does not support this funtionality thereby this extension class has been created. Usage:
    /// control.TryParseHTMLTemplate("{Resourcekey}", Func<NameObjectCollectionBase.KeysCollection, NameValueCollection> runRimeValueProviderCallback, true/false);\r\n
    /// One can use visual editors (FlowDocumentScrollViewer or FlowDocumentReader) in Visual Studio to style the content and then
    /// save the content under "Other Events/SaveContent". Copy/paste the saved XAML string into the properties xml file for use. 
    /// </remarks>
    public static class ControlExtensions
    {
        private static FlowDocument ConvertHTMLToFlowDocument(string htmlDoc)
        {
            // The true argument asks for a whole FlowDocument, while ConvertHTMLToTextElement
            // passes false to get a single element.
            string xaml = HtmlToXamlConverter.ConvertHtmlToXaml(htmlDoc, true);
            StringReader streamReader = new StringReader(xaml);
            XmlReaderSettings xmlReaderSettings = new XmlReaderSettings();
            xmlReaderSettings.ConformanceLevel = ConformanceLevel.Document;
            xmlReaderSettings.IgnoreWhitespace = true;
            xmlReaderSettings.IgnoreComments = true;

            XmlReader xmlReader = XmlReader.Create(streamReader, xmlReaderSettings);

            // Use this approach to read XAML.
            XamlReader xamlReader = new XamlReader();

            // Read FlowDocument objects.
            FlowDocument testOutPut = xamlReader.LoadAsync(xmlReader) as FlowDocument;
            return testOutPut;
        }

        private static TextElement ConvertHTMLToTextElement(string htmlDoc)
        {
            string xaml = HtmlToXamlConverter.ConvertHtmlToXaml(htmlDoc, false);
            StringReader streamReader = new StringReader(xaml);
            XmlReaderSettings xmlReaderSettings = new XmlReaderSettings();
            xmlReaderSettings.ConformanceLevel = ConformanceLevel.Document;
            xmlReaderSettings.IgnoreWhitespace = true;
            xmlReaderSettings.IgnoreComments = true;

            // This reader is created without the settings built above, so whitespace and comments
            // are kept.
            XmlReader xmlReader = XmlReader.Create(streamReader);

            // Use this approach to read XAML.
            XamlReader xamlReader = new XamlReader();

            // Read TextElement objects.
            TextElement testOutPut = xamlReader.LoadAsync(xmlReader) as TextElement;
            return testOutPut;
        }

        /// <summary>
        /// Internal helper method to create complete (dynamic) html document
        /// </summary>
        /// <param name="htmltobeinserted">The markup to be inserted</param>
        /// <param name="control">Control from where one can obtain font, bgcolor etc.</param>
        private static string BuildCompleteHTMLDocument(string htmltobeinserted, Control control)
        {
            // The font family and size of this control feed the header template.
            if(control == null)
            {
                throw new ArgumentNullException("Control template not provided (for retrieval of Font etc)");
            }

            string headerhtmlfrompath = UIResources.Get<String>("UserFramework", "HtmlHeader");
            string footerhtmlfrompath = UIResources.Get<String>("UserFramework", "HtmlFooter");

            StringBuilder sbfamily = new StringBuilder();
            sbfamily.Append("\'");
            string m_Source = control.FontFamily.Source;
            m_Source = m_Source.Replace(",", "','");
            sbfamily.Append(m_Source); 
            sbfamily.Append("\'"); 
            headerhtmlfrompath = headerhtmlfrompath.Replace("%fontfamily_placeholder%", sbfamily.ToString()); 
            headerhtmlfrompath = headerhtmlfrompath.Replace("%fontsize_placeholder%", control.FontSize.ToString());

            StringBuilder sb = new StringBuilder();
            sb.Append(headerhtmlfrompath);
            sb.Append(htmltobeinserted);
            sb.Append(footerhtmlfrompath);            

            return sb.ToString();
        }

        static readonly object _locker = new object();
      
        private static bool IsInDeveloperMode()
        {
            // Throws if the ExecutionMode property was never set on the application.
            string mode = Application.Current.Properties["ExecutionMode"].ToString();
            return mode == "Development";
        }

        /// <summary>
        /// Parse the template for occurrances of place holders with the following syntax:
        /// {i18n:LocalResource resourcekey} - This key will be retrieved from local resource dictionary
        /// {i18n:RunTimeValue runtimekey} - Key will be resolved in call to ParseTemplate()
        /// </summary>
        private static List<ResourceIdentifier> ParsePlaceHolders(string template)
        {
            // Only the empty string returns null here; ParseTemplate has already rejected null.
            if (template == "")
            {
                return null;
            }

            List<ResourceIdentifier> resIds = new List<ResourceIdentifier>();

            int index = 0;
            // Look for the template prefix designating the start
            // of "{i18n:*" elements in the template.
            while ((index = template.IndexOf("{i18n:", index)) != -1)
            {
                // Six is the length of "{i18n:", so start points at the directive name.
                int start = index + 6;
                // The directive ends at the first space after the prefix; if there is none,
                // scanning stops and the rest stays literal text.
                int end = template.IndexOf(' ', index);

                if (end == -1)
                {
                    //Ending not found
                    Log.WriteInfoLogEvent("Possibly invalid place holder encountered. Started with '{i18n:' but was never ended? Regarded as text in the document.");
                    break;
                }

                string directive = template.Substring(start, (end - start));

                ResourcesLocation loc;
                switch (directive)
                {
                    case "RunTimeValue":
                        loc = ResourcesLocation.RunTimeValue;
                        break;
                    case "LocalResource":
                        loc = ResourcesLocation.LocalResource;
                        break;
                    default:
                        throw new ApplicationException("Place holder of unknown type encountered. Only RunTimeValue and LocalResource are supported.");
                }

                int keyStart = end + 1;
                // A missing '}' makes keyEnd -1, so Substring throws.
                int keyEnd = template.IndexOf('}', keyStart);

                string key = template.Substring(keyStart, (keyEnd - keyStart));

                ResourceIdentifier ri = new ResourceIdentifier(key, loc);
                resIds.Add(ri);
                // Scanning resumes at the closing brace, so placeholders never overlap.
                index = keyEnd;
                continue;
            }

            return resIds;
        }

        /// <summary>
        /// Parse the template for occurrances of place holders with the following syntax:
        /// {i18n:LocalResource resourcekey} - This key will be retrieved from local resource dictionary
        /// {i18n:RunTimeValue runtimekey} - Key will be resolved with callback to retrieve the value from runtime by the client 
        /// </summary>
        private static string ParseTemplate(string template, Func<NameObjectCollectionBase.KeysCollection, NameValueCollection> runRimeValueProviderCallback, string resourceBase)
        {
            if (template == null || template.Length == 0)
            {
                return "";
            }

            List<ResourceIdentifier> resIds = ParsePlaceHolders(template);

            if (resIds != null && resIds.Count > 0)
            {
                template = ResolvePlaceHolders(resIds, runRimeValueProviderCallback, template, resourceBase);
            }

            return template;
        }

        private static string ResolveMediaPaths(string template, string resourceBase)
        {
            //Currently only resolves media (images), but it could be extended to do more.
            var pathToUse = Path.GetFullPath(@".//" + resourceBase + @"//media//common//");

            //Replace the media ref with complete path url 
            template = template.Replace("@P@A@T@H@", pathToUse);

            return template;
        }

        private static string ResolvePlaceHolders(List<ResourceIdentifier> rids, Func<NameObjectCollectionBase.KeysCollection, NameValueCollection> runTimeValueProviderCallback, string template, string resourceBase)
        {
            var values = new NameValueCollection();

            foreach (var ri in rids)
            {
                if (ri.ResourcesLocation == ResourcesLocation.RunTimeValue)
                {
                    // Duplicate runtime keys merge into one key, so the count compared below is of
                    // distinct keys.
                    values.Add(ri.Key, "???"); //Passing "???" so that NameValueCollection accepts . The value is not used, only keys
                }
            }

            if (values.Count > 0 && runTimeValueProviderCallback == null)
            {
                throw new ArgumentNullException("Delegate for retrieval of runtime values was needed but not provided.");
            }

            var runTimeValues = runTimeValueProviderCallback != null ? runTimeValueProviderCallback.Invoke(values.Keys) : null;

            // The callback must return exactly one value per distinct runtime key; any other count
            // throws.
            if ((((runTimeValues == null) && (values.Count > 0)) || (runTimeValues != null && runTimeValues.Count != values.Count)))
            {
                throw new ApplicationException("The number of place holders for runtime values does not match the number of provided values");
            }

            StringBuilder s = new StringBuilder(template);

            foreach (ResourceIdentifier ri in rids)
            {
                // Rebuilds the literal placeholder; the enum name must match the directive text,
                // and a single space is the only separator recognised.
                string toBeReplacedKey = "{i18n:" + ri.ResourcesLocation.ToString() + " " + ri.Key + "}";
                string tobeReplacedWith;

                switch (ri.ResourcesLocation)
                {
                    case ResourcesLocation.LocalResource:
                        tobeReplacedWith = UIResources.Get<String>(resourceBase, ri.Key);
                        break;
                    case ResourcesLocation.RunTimeValue:
                        tobeReplacedWith = runTimeValues[ri.Key];
                        break;
                    default:
                        throw new ApplicationException("Place holder of unknown type encountered. Only RunTimeValue and LocalResource are supported.");
                }

                // Replace changes every occurrence, so a repeated placeholder is filled by its
                // first pass.
                s = s.Replace(toBeReplacedKey, tobeReplacedWith);
            }

            return s.ToString();
        }

        /// <summary>
        /// Main method to call for customization of the wpf controls. 
        /// To use:
        /// control.TryParseHTMLTemplate("{Resourcekey}", Func<NameObjectCollectionBase.KeysCollection, NameValueCollection> runRimeValueProviderCallback, true/false);
        /// </summary>
        /// <param name="isCompleteDocument">html is a doc(complete document incl. head,body tags etc.) or document content only (li,p etc.)</param>
        /// <returns>true if resource is found and succesfully processed, false otherwise</returns>
        public static bool TryParseHTMLTemplate(this Control reader, string resourceKeyInLocalAssembly, Func<NameObjectCollectionBase.KeysCollection, NameValueCollection> runRimeValueProviderCallback, bool isCompleteDocument)
        {
            try
            {
                if (reader == null)
                {
                    throw new ArgumentNullException("Expected control to be provided");
                }

                // The calling assembly picks which resource dictionary to use; this depends on the
                // method not being inlined into another assembly.
                var appassembly = Assembly.GetCallingAssembly();  

                if (appassembly == null)
                {
                    throw new ApplicationException("Unable to determine calling assembly! Only MIROTO UI assemblies may call this method.");
                }

                var uiassemblyname = ReflectionHelpers.GetUIAssemblyShortName(appassembly);

                var htmtemplate = UIResources.Get<String>(uiassemblyname, resourceKeyInLocalAssembly);

                if (htmtemplate == null || htmtemplate.Length == 0)
                {
                    return false;
                }

                //Parse the template to resolve any embedded places holders for culture sensitive and/or new values)
                var parsedtemplate = ParseTemplate(htmtemplate, runRimeValueProviderCallback, uiassemblyname);

                //Resolve paths for media
                var urlresolved = ResolveMediaPaths(parsedtemplate, uiassemblyname);

                string content = "";

                // For backwards compatability control templates do not contain full body, head tags etc.
                if (!isCompleteDocument)
                {
                    content = BuildCompleteHTMLDocument(urlresolved, reader);
                }
                else
                {
                    content = urlresolved;
                }

                // Convert the complete html document to flow document
                var flowdoc = ConvertHTMLToFlowDocument(content);

                // Place the result flow document content
                ReflectionHelpers.SetContent(reader, flowdoc);

                return true;
            }
            catch (Exception ex)
            {
                // Only the outer message is logged, and only when an inner exception exists; every
                // failure returns false.
                var exp = ex.InnerException;
                if (exp != null)
                {
                    Log.WriteErrorLogEvent(String.Format("Error occured when parsing HTML template: {0}", ex.Message));
                }
                else
                {
                    Log.WriteErrorLogEvent("Unexpected error occured when parsing HTML template");
                }

                return false;
            }
        }
        /// <summary>
        /// Support for showing WPF controls such as FlowDocumentScrollViewer and FlowDocumentReader with a font and fontsize.
        /// XAML do not support that directly as it is one of the properties that are not inherited for controls.
        /// </summary>
        /// <param name="html">Valid HTML do be displayed. Partial or full HTML body tag. Must be valid html. font and media for images are managed (assuming @P@A@T@H@ is used for URL) </param>
        /// <param name="isCompleteDocument">html is a doc(complete document incl. head,body tags etc.) or document content only (li,p etc.)</param>
        /// <returns>true if html is succesfully processed, false otherwise</returns>
        public static bool TryParseHTML(this Control reader, string html, bool isCompleteDocument = false)
        {
            try
            {
                if (reader ==  null)
                {
                    return false;
                }

                var appassembly = Assembly.GetCallingAssembly();

                if (appassembly == null)
                {
                    throw new ApplicationException("Unable to determine calling assembly!");
                }
                var uiassemblyname = ReflectionHelpers.GetUIAssemblyShortName(appassembly);

                string content = "";
                // For back wards dompatability control templates do not contain full body, head tags etc.
                if (!isCompleteDocument)
                {
                    content = BuildCompleteHTMLDocument(html, reader);
                }
                else
                {
                    content = html;
                }

                //Append styles for relative URLs (images)
                content = ResolveMediaPaths(content, uiassemblyname);


                // Convert the complete html document to flow document
                FlowDocument flowdoc = ConvertHTMLToFlowDocument(content);

                // Place the result flow document content
                ReflectionHelpers.SetContent(reader, flowdoc);
                
               return true;
            }
            catch (Exception ex)
            {
                var exp = ex.InnerException;
                if (exp != null)
                {
                    Log.WriteErrorLogEvent(String.Format("Error occured when parsing HTML: {0}", ex.Message));
                }
                else
                {
                    Log.WriteErrorLogEvent("Unexpected error occured Error occured when parsing HTML.");
                }

                return false;
            }
        }

        /// <summary>
        /// Appends HTML to an existing flow document (else builds a new one as TryParseHTML() does) with a font and fontsize.
        /// XAML do not support that directly as it is one of the properties that are not inherited for controls.
        /// </summary>
        /// <param name="html">Valid HTML do be displayed. Partial or full HTML body tag. Must be valid html.</param>
        /// <returns>true if html is succesfully processed, false otherwise</returns>
        public static bool TryParseAndAppendHTML(this Control reader, string html)
        {
            try
            {
                if (reader == null)
                {
                    return false;
                }

                var appassembly = Assembly.GetCallingAssembly();

                if (appassembly == null)
                {
                    throw new ApplicationException("Unable to determine calling assembly!");
                }

                var uiassemblyname = ReflectionHelpers.GetUIAssemblyShortName(appassembly);

                FlowDocument flowdoc = ReflectionHelpers.GetContent(reader) as FlowDocument;

                if (flowdoc == null)
                {
                    // Without an existing FlowDocument the HTML is treated as a fragment and
                    // builds a new document.
                    string content = BuildCompleteHTMLDocument(html, reader);
                    content = ResolveMediaPaths(content, uiassemblyname);
                    ReflectionHelpers.SetContent(reader, ConvertHTMLToFlowDocument(content));
                    return true;
                }
                else
                {
                    //Append styles for relative URLs (images)
                    html = ResolveMediaPaths(html, uiassemblyname);

                    // Convert the complete html document to flow document
                    var elem = ConvertHTMLToTextElement(html);

                    if (elem != null)
                    {
                        // An Inline is assumed to be a Span; any other Inline becomes a null
                        // argument to Paragraph.
                        if (elem is Inline)
                        {
                            flowdoc.Blocks.Add(new Paragraph(elem as Span));
                        }
                        else
                        {
                            if (elem is Block)
                            {
                                flowdoc.Blocks.Add(elem as Block);
                            }
                            else
                            {
                                // A TextElement that is neither Inline nor Block is not appended,
                                // and the call returns false.
                                return false;
                            }
                        }
                    }

                    // A null conversion result also returns true with nothing appended.
                    return true;
                }
            }
            catch (Exception ex)
            {
                var exp = ex.InnerException;
                if (exp != null)
                {
                    Log.WriteErrorLogEvent(String.Format("Error occured when parsing and appending HTML: {0}", ex.Message));
                }
                else
                {
                    Log.WriteErrorLogEvent("Unexpected error occured when parsing and appending HTML.");
                }

                return false;
            }
        }

        /// <summary>
        /// Flats out a flowdocument
        /// </summary>
        public static FlowDocument Flatten(FlowDocument document)
        {
            if (document != null)
            {
                // A XamlWriter round trip builds a separate copy of the document tree; bindings
                // and event handlers are not written out.
                string serialized = XamlWriter.Save(document);

                StringReader stringReader = new StringReader(serialized);
                XmlReader xmlReader = XmlReader.Create(stringReader);

                return (FlowDocument)XamlReader.Load(xmlReader);
            }

            return null;
        }
    }
}
