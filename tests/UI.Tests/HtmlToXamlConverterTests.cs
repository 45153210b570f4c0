/*
 * Tests that HtmlToXamlConverter turns HTML into WPF flow-content XAML. Passing true with a
 * complete document yields a FlowDocument whose inner body Section takes the body's font. Passing
 * false with a fragment yields a bare Section. Each test parses the returned string with XElement
 * and looks elements up in the presentation namespace.
 */
using System.Linq;
using System.Xml.Linq;
using Ixrano.Sdp.UserFramework.UI;
using Xunit;

namespace UI.Tests
{
    public class HtmlToXamlConverterTests
    {
        /// <summary>
        /// Every element the converter writes is in this namespace, so looking up a bare name such
        /// as "Section" would find nothing.
        /// </summary>
        private static readonly XNamespace X = "http://schemas.microsoft.com/winfx/2006/xaml/presentation";

        [Fact]
        public void CompleteDocumentBecomesFlowDocumentWithBodyFont()
        {
            // The header that ControlExtensions.BuildCompleteHTMLDocument puts around a fragment, filled in.
            string html = "<html><head><title>t</title></head><body style=\"font-family:'Segoe UI','Arial';font-size:12\">"
                + "<h1>Title</h1><p>Hello <b>bold</b> <a href=\"dtc1\">link</a></p><ul><li>one</li><li>two</li></ul>"
                + "<table border=\"1\"><tr><th>A</th><td colspan=\"2\">B</td></tr></table></body></html>";

            XElement doc = XElement.Parse(HtmlToXamlConverter.ConvertHtmlToXaml(html, true));

            Assert.Equal(X + "FlowDocument", doc.Name);
            // The body's style lands on the inner of two nested Sections, so the outer one is
            // stepped over.
            XElement body = doc.Element(X + "Section").Element(X + "Section");
            Assert.Equal("Segoe UI, Arial", (string)body.Attribute("FontFamily"));
            Assert.Equal("12", (string)body.Attribute("FontSize"));
            // The head's title text "t" must not show up as content.
            Assert.DoesNotContain(doc.Descendants(X + "Run"), r => r.Value == "t");

            XElement[] paragraphs = body.Elements(X + "Paragraph").ToArray();
            // The h1 becomes the first Paragraph, carrying a bold weight rather than a heading
            // element.
            Assert.Equal("Bold", (string)paragraphs[0].Attribute("FontWeight"));
            Assert.Equal("bold", paragraphs[1].Element(X + "Bold").Value);
            Assert.Equal("dtc1", (string)paragraphs[1].Element(X + "Hyperlink").Attribute("NavigateUri"));
            Assert.Equal(new[] { "one", "two" }, body.Element(X + "List").Elements(X + "ListItem").Select(i => i.Value));

            XElement[] cells = body.Descendants(X + "TableCell").ToArray();
            // The th cell comes out bold. The td's colspan 2 becomes ColumnSpan 2, and the table's
            // border="1" becomes a BorderThickness of 1 on the cell.
            Assert.Equal("Bold", (string)cells[0].Attribute("FontWeight"));
            Assert.Equal("2", (string)cells[1].Attribute("ColumnSpan"));
            Assert.Equal("1", (string)cells[1].Attribute("BorderThickness"));
        }

        [Fact]
        public void FragmentBecomesSectionAndLooseTextGetsAParagraph()
        {
            XElement section = XElement.Parse(HtmlToXamlConverter.ConvertHtmlToXaml("text  with\n space<br/><script>x()</script><p>p</p>", false));

            Assert.Equal(X + "Section", section.Name);
            XElement[] blocks = section.Elements().ToArray();
            // The script yields no block, which leaves two: the loose text with its br wrapped in
            // one Paragraph, then the p.
            Assert.Equal(2, blocks.Length);
            // The double space and the newline each collapse to a single space.
            Assert.Equal("text with space", blocks[0].Element(X + "Run").Value);
            Assert.NotNull(blocks[0].Element(X + "LineBreak"));
            Assert.Equal("p", blocks[1].Value);
        }
    }
}
