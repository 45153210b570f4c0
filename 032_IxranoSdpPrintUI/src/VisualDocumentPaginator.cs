/*
 * Splits a WPF element into fixed-size pages for an XPS writer. The constructor lays the element
 * out once and derives the content area as the page size minus twice the margin. It counts pages
 * from the laid-out height and shrinks the element with a layout scale when it is wider than the
 * content area. GetPage rebuilds four reused container visuals for each page. Each page holds the
 * element clipped to one content-high band, shifted up, scaled to 95% and pushed down, together
 * with a drawn page-number line, the whole offset by the margin.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using Ixrano.Sdp.UserFramework.UI;

namespace Ixrano.Sdp.PrintUI
{
    internal class VisualDocumentPaginator : DocumentPaginator
    {
        private static readonly string _pageString =
            UIResources.Get<string>("Print", "Page");
        private static readonly string _headerNameVariable =
            UIResources.Get<string>("Print", "HeaderNameVariable");
        private readonly Size _pageSize;
        private Size _mMargin;
        private readonly FrameworkElement _frameworkElement;
        private readonly int _pageCount;
        private Size _mContentSize;

        private readonly ContainerVisual _pageContent;
        private readonly ContainerVisual _smallerPage;
        private readonly ContainerVisual _smallerPageContainer;
        private readonly ContainerVisual _newPage;

        public VisualDocumentPaginator(FrameworkElement frameworkElement, Size pageSize, Size margin)
        {
            _pageSize = pageSize;
            _mMargin = margin;
            _frameworkElement = frameworkElement;

            _frameworkElement.Measure(_mContentSize);
            // Example: an 816 by 1056 page with a 48 by 48 margin gives a 720 by 960 content area.
            _mContentSize = new Size(pageSize.Width - 2 * margin.Width, pageSize.Height - 2 * margin.Height);

            // Layout uses a fixed width of 800 and is arranged at the margin. The resulting
            // DesiredSize drives both the page count and the scale below.
            var desiredSize = new Size(800, 0x2710);
            _frameworkElement.Measure(desiredSize);
            _frameworkElement.Arrange(new Rect(new Point(margin.Width, margin.Height), desiredSize));
            _frameworkElement.UpdateLayout();
            // Page count is the laid-out height, after any width scale-down below, divided by the
            // printable content height, rounded up: 2500 high over 1000 per page gives 3 pages.
            var heightScale = _mContentSize.Width < _frameworkElement.DesiredSize.Width
                ? _mContentSize.Width / _frameworkElement.DesiredSize.Width
                : 1.0;
            _pageCount = (int)Math.Ceiling(_frameworkElement.DesiredSize.Height * heightScale / _mContentSize.Height);

            _pageContent = new ContainerVisual();
            _smallerPage = new ContainerVisual();
            _newPage = new ContainerVisual();
            _smallerPageContainer = new ContainerVisual();

            // Example: a desired width of 900 over a content width of 720 gives a ratio of 0.8 on
            // both axes. This is the same ratio the page count above already used.
            if (_mContentSize.Width < _frameworkElement.DesiredSize.Width)
            {
                var ratio = _mContentSize.Width / _frameworkElement.DesiredSize.Width;
                _frameworkElement.LayoutTransform = new ScaleTransform(ratio, ratio);
            }
        }

        /// <summary>
        /// Shifts a box by the margin so the bleed and content boxes line up with the margin-offset
        /// page. An empty rect is returned as it is.
        /// </summary>
        private Rect Move(Rect rect)
        {
            if (rect.IsEmpty)
            {
                return rect;
            }
            return new Rect(rect.Left + _mMargin.Width, rect.Top + _mMargin.Height, rect.Width, rect.Height);
        }

        public override DocumentPage GetPage(int pageNumber)
        {
            // These containers are fields reused on every call. Clearing them detaches the
            // children added last time, because WPF lets a visual have only one parent and
            // re-adding them would otherwise fail.
            _pageContent.Children.Clear();
            _smallerPage.Children.Clear();
            _newPage.Children.Clear();
            _smallerPageContainer.Children.Clear();

            var visual = new DrawingVisual();
            using (var dc = visual.RenderOpen())
            {
                var fontFamily = new FontFamily("Times New Roman");

                var typeface = new Typeface(fontFamily, FontStyles.Normal, FontWeights.Normal, FontStretches.Normal);
                System.Windows.Media.FormattedText pageNumberText =

                    new System.Windows.Media.FormattedText(_pageString + " " + (pageNumber + 1) + " ( " + _pageCount + " )",
                        CultureInfo.CurrentCulture, System.Windows.FlowDirection.LeftToRight, typeface, 14, System.Windows.Media.Brushes.Black);

                // X is the page width minus two margins minus the text width, so the label ends at
                // the content's right edge once the page is shifted by the margin. For example,
                // 816 minus 96 minus 60 gives 660.
                dc.DrawText(pageNumberText, new Point(_pageSize.Width - _mMargin.Width * 2 - pageNumberText.Width, 0));
                    

                // Only the first page gets the bold header, drawn at the top left on the same line
                // as the page number.
                if (pageNumber == 0)
                {
                    typeface = new Typeface(fontFamily, FontStyles.Normal, FontWeights.Bold, FontStretches.Normal);

                    var headerText =
                        new System.Windows.Media.FormattedText(_headerNameVariable, CultureInfo.CurrentCulture, System.Windows.FlowDirection.LeftToRight, typeface, 14, System.Windows.Media.Brushes.Black);

                    dc.DrawText(headerText, new System.Windows.Point(0, 0));
                }
            }

            // Every page wraps the whole element. The clip and translation below select which band
            // is shown.
            var documentPage = new DocumentPage(_frameworkElement);
            _pageContent.Children.Add(documentPage.Visual);
            // For pageNumber 1 with a 960 content height, the band runs from 960 to 1920. The
            // translation of -960 then moves that band to the top.
            var clippingRect = new Rect(0, _mContentSize.Height * pageNumber, _mContentSize.Width, _mContentSize.Height);
            var clipping = new RectangleGeometry(clippingRect);
            _pageContent.Clip = clipping;
            _pageContent.Transform = new TranslateTransform(0, -_mContentSize.Height * pageNumber);

            _smallerPage.Children.Add(_pageContent);
            // Scaling to 95% and moving down 24 units keeps the content below the label line drawn
            // at y 0.
            _smallerPage.Transform = new ScaleTransform(0.95, 0.95);

            _smallerPageContainer.Children.Add(_smallerPage);
            _smallerPageContainer.Transform = new TranslateTransform(0, 24);

            _newPage.Children.Add(visual);
            _newPage.Children.Add(_smallerPageContainer);
            // The whole page is offset by the margin, matching the offset that Move applies to the
            // boxes.
            _newPage.Transform = new TranslateTransform(_mMargin.Width, _mMargin.Height);

            // The page reports the full page size, not the content area that PageSize returns.
            return new DocumentPage(_newPage, _pageSize, Move(documentPage.BleedBox), Move(documentPage.ContentBox));
        }

        public override bool IsPageCountValid
        {
            // The page count is fixed in the constructor, so it is reported as valid from the
            // start.
            get { return true; }
        }

        public override int PageCount
        {
            get { return _pageCount; }
        }

        public override Size PageSize
        {
            // This returns the content area, not the page size given to the constructor. Setting
            // it changes the band height used by later GetPage calls but does not recompute the
            // page count.
            get { return _mContentSize; }
            set { _mContentSize = value; }
        }

        public override IDocumentPaginatorSource Source
        {
            get { return null; }
        }
    }
}
