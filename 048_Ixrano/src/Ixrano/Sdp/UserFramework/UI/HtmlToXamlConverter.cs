/*
 * Turns an HTML string into a XAML fragment: the markup is parsed with HtmlAgilityPack, walked
 * recursively, rebuilt as XElements in the WPF presentation namespace and serialized. AddBlocks
 * and CreateBlock handle block-level nodes and wrap stray inline content in implicit paragraphs;
 * AddInline handles text and inline tags and recurses into children; CreateTable and
 * CreateCellContent build tables and list items; AddAlignmentAndFont copies alignment and a few
 * CSS font properties onto the element made. Unknown tags degrade to Span, and skipped tags vanish
 * with their content.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using HtmlAgilityPack;

namespace Ixrano.Sdp.UserFramework.UI
{
    /// <summary>
    /// Converts HTML (parsed by HtmlAgilityPack) to the XAML of a FlowDocument, or of a Section holding the content.
    /// Blocks: html, body, div, center, form, blockquote (Section), p, pre, h1-h6 (Paragraph), ul, ol, li (List),
    /// table, tr, td, th (Table), hr. Inlines: b, strong, i, em, u, a (Hyperlink), br, img, span/font and other tags (Span).
    /// </summary>
    public static class HtmlToXamlConverter
    {
        private static readonly XNamespace Xaml = "http://schemas.microsoft.com/winfx/2006/xaml/presentation";

        /// <summary>
        /// Nodes with these names are dropped together with everything inside them, at block and at
        /// inline level.
        /// </summary>
        private static readonly HashSet<string> SkippedTags = new HashSet<string> { "head", "title", "style", "script", "meta", "link" };

        /// <summary>
        /// Heading sizes, e.g. an h2 becomes a bold Paragraph with FontSize 20.
        /// </summary>
        private static readonly Dictionary<string, double> HeadingSizes = new Dictionary<string, double>
        {
            { "h1", 24 }, { "h2", 20 }, { "h3", 16 }, { "h4", 14 }, { "h5", 12 }, { "h6", 10 }
        };

        /// <summary>
        /// Converts the html to xaml: a FlowDocument when asFlowDocument is true, else a Section.
        /// </summary>
        public static string ConvertHtmlToXaml(string htmlString, bool asFlowDocument)
        {
            HtmlDocument html = new HtmlDocument();
            // A null input is treated as empty, which yields an empty root element.
            html.LoadHtml(htmlString ?? string.Empty);

            XElement root = new XElement(Xaml + (asFlowDocument ? "FlowDocument" : "Section"));
            root.Add(new XAttribute(XNamespace.Xml + "space", "preserve"));
            AddBlocks(root, html.DocumentNode.ChildNodes);
            // Written without indentation, so the serializer adds no whitespace between elements.
            return root.ToString(SaveOptions.DisableFormatting);
        }

        private static void AddBlocks(XElement container, IEnumerable<HtmlNode> nodes)
        {
            // Inline content between blocks goes into one implicit paragraph.
            XElement paragraph = null;
            foreach (HtmlNode node in nodes)
            {
                if (node.NodeType == HtmlNodeType.Comment || SkippedTags.Contains(node.Name.ToLowerInvariant()))
                {
                    continue;
                }

                // Only elements can be blocks; text and tags CreateBlock does not know (it returns
                // null) fall through to inline handling.
                XElement block = node.NodeType == HtmlNodeType.Element ? CreateBlock(node) : null;
                if (block != null)
                {
                    container.Add(block);
                    // A block closes the implicit paragraph, so "a<p>b</p>c" yields three
                    // Paragraphs holding the Runs a, b and c.
                    paragraph = null;
                    continue;
                }

                if (paragraph == null)
                {
                    // Whitespace-only text never opens a paragraph, so the newlines between block
                    // tags produce no empty Paragraphs; once a paragraph is open, such text is
                    // passed on and becomes a single-space Run.
                    if (node.NodeType == HtmlNodeType.Text && string.IsNullOrWhiteSpace(node.InnerText))
                    {
                        continue;
                    }
                    paragraph = new XElement(Xaml + "Paragraph");
                    container.Add(paragraph);
                }
                AddInline(paragraph, node);
            }
        }

        private static XElement CreateBlock(HtmlNode node)
        {
            string name = node.Name.ToLowerInvariant();
            XElement block;
            switch (name)
            {
                case "html":
                case "body":
                case "div":
                case "center":
                case "form":
                case "blockquote":
                    block = new XElement(Xaml + "Section");
                    // Container tags become Sections and recurse through AddBlocks, so their
                    // nesting is kept.
                    AddBlocks(block, node.ChildNodes);
                    break;
                case "p":
                case "pre":
                case "h1":
                case "h2":
                case "h3":
                case "h4":
                case "h5":
                case "h6":
                    block = new XElement(Xaml + "Paragraph");
                    // p and pre get no size; headings get their size and bold. Content goes
                    // through AddInline only, so a block tag nested in a p becomes a Span.
                    if (HeadingSizes.ContainsKey(name))
                    {
                        block.Add(new XAttribute("FontSize", HeadingSizes[name]), new XAttribute("FontWeight", "Bold"));
                    }
                    foreach (HtmlNode child in node.ChildNodes)
                    {
                        AddInline(block, child);
                    }
                    break;
                case "ul":
                case "ol":
                    block = new XElement(Xaml + "List", new XAttribute("MarkerStyle", name == "ol" ? "Decimal" : "Disc"));
                    // Only direct li children are taken; any other child of ul or ol, including
                    // text, is dropped.
                    foreach (HtmlNode li in node.ChildNodes.Where(c => c.Name.ToLowerInvariant() == "li"))
                    {
                        block.Add(CreateCellContent(Xaml + "ListItem", li));
                    }
                    break;
                case "table":
                    block = CreateTable(node);
                    break;
                case "hr":
                    // Returns before AddAlignmentAndFont, so an hr's attributes are ignored.
                    return new XElement(Xaml + "BlockUIContainer", new XElement(Xaml + "Separator"));
                default:
                    return null;
            }

            // Runs after heading sizes were added, so a style font-size or font-weight overrides
            // them.
            AddAlignmentAndFont(block, node);
            return block;
        }

        private static XElement CreateTable(HtmlNode table)
        {
            // A missing border attribute counts as "0"; any other value, e.g. border="2", gives
            // every cell a black border of thickness 1.
            bool bordered = table.GetAttributeValue("border", "0") != "0";
            XElement group = new XElement(Xaml + "TableRowGroup");
            // Rows directly under table and rows inside thead, tbody or tfoot are gathered in
            // document order into one TableRowGroup; the name tests here compare exactly, without
            // lowercasing.
            IEnumerable<HtmlNode> rows = table.ChildNodes
                .SelectMany(c => c.Name == "thead" || c.Name == "tbody" || c.Name == "tfoot" ? c.ChildNodes.AsEnumerable() : new[] { c })
                .Where(c => c.Name == "tr");
            foreach (HtmlNode tr in rows)
            {
                XElement row = new XElement(Xaml + "TableRow");
                foreach (HtmlNode td in tr.ChildNodes.Where(c => c.Name == "td" || c.Name == "th"))
                {
                    XElement cell = CreateCellContent(Xaml + "TableCell", td);
                    if (td.Name == "th")
                    {
                        cell.Add(new XAttribute("FontWeight", "Bold"));
                    }
                    // colspan defaults to 1 when absent; only values above 1 are written.
                    int span = td.GetAttributeValue("colspan", 1);
                    if (span > 1)
                    {
                        cell.Add(new XAttribute("ColumnSpan", span));
                    }
                    if (bordered)
                    {
                        cell.Add(new XAttribute("BorderBrush", "Black"), new XAttribute("BorderThickness", "1"));
                    }
                    row.Add(cell);
                }
                group.Add(row);
            }
            return new XElement(Xaml + "Table", group);
        }

        private static XElement CreateCellContent(XName name, HtmlNode node)
        {
            XElement cell = new XElement(name);
            AddBlocks(cell, node.ChildNodes);
            if (!cell.HasElements)
            {
                // A ListItem or TableCell must hold a block.
                cell.Add(new XElement(Xaml + "Paragraph"));
            }
            return cell;
        }

        private static void AddInline(XElement parent, HtmlNode node)
        {
            if (node.NodeType == HtmlNodeType.Text)
            {
                // Entities are decoded first, then every whitespace run, newlines included,
                // collapses to one space: "a &amp;\n  b" becomes "a & b". Only an empty result is
                // skipped, so a lone space still yields a Run.
                string text = Regex.Replace(HtmlEntity.DeEntitize(node.InnerText), @"\s+", " ");
                if (text.Length > 0)
                {
                    parent.Add(new XElement(Xaml + "Run", text));
                }
                return;
            }

            string name = node.Name.ToLowerInvariant();
            // Comments, other non-element nodes and skipped tags add nothing.
            if (node.NodeType != HtmlNodeType.Element || SkippedTags.Contains(name))
            {
                return;
            }

            XElement inline;
            switch (name)
            {
                case "br":
                    parent.Add(new XElement(Xaml + "LineBreak"));
                    return;
                case "img":
                    // An img without src is dropped; the src text is copied as is, and Stretch
                    // None shows the image at its natural size.
                    string source = node.GetAttributeValue("src", null);
                    if (!string.IsNullOrEmpty(source))
                    {
                        parent.Add(new XElement(Xaml + "InlineUIContainer", new XElement(Xaml + "Image", new XAttribute("Source", source), new XAttribute("Stretch", "None"))));
                    }
                    return;
                case "b":
                case "strong":
                    inline = new XElement(Xaml + "Bold");
                    break;
                case "i":
                case "em":
                    inline = new XElement(Xaml + "Italic");
                    break;
                case "u":
                    inline = new XElement(Xaml + "Underline");
                    break;
                case "a":
                    inline = new XElement(Xaml + "Hyperlink");
                    string href = node.GetAttributeValue("href", null);
                    Uri uri;
                    // NavigateUri is set only when href parses as a relative or absolute URI;
                    // otherwise the Hyperlink keeps its content but has no target. The original
                    // href string is written, not the parsed Uri.
                    if (!string.IsNullOrEmpty(href) && Uri.TryCreate(href, UriKind.RelativeOrAbsolute, out uri))
                    {
                        inline.Add(new XAttribute("NavigateUri", href));
                    }
                    break;
                default:
                    // span, font and any unlisted tag, including block tags met inside inline
                    // content, become a plain Span so their text is kept.
                    inline = new XElement(Xaml + "Span");
                    break;
            }

            AddAlignmentAndFont(inline, node);
            foreach (HtmlNode child in node.ChildNodes)
            {
                AddInline(inline, child);
            }
            parent.Add(inline);
        }

        /// <summary>
        /// Takes the align attribute (blocks) and the style's font-family, font-size and font-weight.
        /// </summary>
        private static void AddAlignmentAndFont(XElement element, HtmlNode node)
        {
            string align = node.GetAttributeValue("align", null);
            // The center tag forces centered alignment whatever its align attribute says.
            if (node.Name == "center")
            {
                align = "center";
            }
            // Span and Hyperlink take no TextAlignment; unknown align values are ignored.
            if (align != null && element.Name.LocalName != "Span" && element.Name.LocalName != "Hyperlink")
            {
                switch (align.ToLowerInvariant())
                {
                    case "left": element.SetAttributeValue("TextAlignment", "Left"); break;
                    case "right": element.SetAttributeValue("TextAlignment", "Right"); break;
                    case "center": element.SetAttributeValue("TextAlignment", "Center"); break;
                    case "justify": element.SetAttributeValue("TextAlignment", "Justify"); break;
                }
            }

            string style = node.GetAttributeValue("style", null);
            if (style == null)
            {
                return;
            }
            // Declarations are split on ';' and each on its first ':'; pieces without a colon,
            // such as a trailing empty one, are skipped. A later declaration of the same property
            // overwrites an earlier one.
            foreach (string declaration in style.Split(';'))
            {
                int colon = declaration.IndexOf(':');
                if (colon < 0)
                {
                    continue;
                }
                string property = declaration.Substring(0, colon).Trim().ToLowerInvariant();
                string value = declaration.Substring(colon + 1).Trim();
                double size;
                switch (property)
                {
                    case "font-family":
                        // Quotes and spaces around each family are removed and empty names
                        // dropped: "'Segoe UI', Arial" becomes "Segoe UI, Arial".
                        element.SetAttributeValue("FontFamily", string.Join(", ", value.Split(',').Select(f => f.Trim().Trim('\'', '"')).Where(f => f.Length > 0)));
                        break;
                    case "font-size":
                        // A trailing px or pt is stripped before parsing with the invariant
                        // culture; pt is converted at 96/72, so 12pt gives 16 and 12px stays 12.
                        // Other units such as em fail to parse and are ignored.
                        if (double.TryParse(Regex.Replace(value, "(px|pt)$", string.Empty), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out size))
                        {
                            element.SetAttributeValue("FontSize", value.EndsWith("pt") ? size * 96 / 72 : size);
                        }
                        break;
                    case "font-weight":
                        // Only the word bold maps to Bold; numeric weights such as 700 give
                        // Normal.
                        element.SetAttributeValue("FontWeight", value.ToLowerInvariant() == "bold" ? "Bold" : "Normal");
                        break;
                }
            }
        }
    }
}
