/*
 * Draws a framed block for a group of alternatives on a sequence chart canvas. The frame spans all
 * instance columns horizontally, using Msc's first and last instance label centers. Vertically it
 * runs from the first alternative's start time to the last alternative's stop time, using
 * positions from Msc.FindSequenceItem, so Msc must have those items placed before Draw runs. The
 * alternative type is shown as a caption at the frame's top-left corner, each alternative's note
 * is drawn inside, and dashed lines separate consecutive alternatives.
 */
using System.Windows.Controls;
using System.Windows.Media;
using Ixrano.Sdp.UserFunction.User;
using System.Windows.Shapes;
using Ixrano.Sdp.UserFunction.UI;

namespace Ixrano.Sdp.User.UserFunctionUI
{
    public class AltGroup : SequenceItem
    {
        private AlternativeGroupData _agd;
        private Msc _msc;
        /// <summary>
        /// Caption holding the alternative type, styled once here and placed over the frame's
        /// top-left corner in Draw.
        /// </summary>
        private Label type; 

        public AltGroup(AlternativeGroupData agd, Msc m)
        {
            _agd = agd;
            _msc = m;

            type = new Label();
            type.Content = agd.AlternativeType;
            type.Background = Brushes.White;
            type.BorderBrush = Brushes.DarkGray;
            type.BorderThickness = new System.Windows.Thickness(1);
        }
         
        public override int GetItemYPos()
        {
            return _yPos;
        }

        /// <summary>
        /// Looks up the item just before the alternative's start time id and returns its position,
        /// or -1 when index is past the end or the entry is not AlternativeData.
        /// </summary>
        private int GetStartTimePos(int index)
        {
            int altCount = _agd.Alternatives.Count;
            if (altCount < 1 || index >= altCount) return -1;

            AlternativeData altData = _agd.Alternatives[index] as AlternativeData;
            if (altData == null) return -1;
            int timeId = altData.StartTimeId;
            return _msc.FindSequenceItem(timeId - 1);
        }

        /// <summary>
        /// Same lookup as GetStartTimePos, but for the alternative's stop time id.
        /// </summary>
        private int GetStopTimePos(int index)
        {
            int altCount = _agd.Alternatives.Count;
            if (altCount < 1 || index >= altCount ) return -1 ;

            AlternativeData altData = _agd.Alternatives[index] as AlternativeData;
            if (altData == null) return -1;

            int timeId = altData.StopTimeId;
            return _msc.FindSequenceItem( timeId -1 );
        }

        public override void Draw(Canvas c, int yPos)
        {
            Rectangle rect = new Rectangle();
            rect.Stroke = Brushes.DarkGray;
            int altCount = _agd.Alternatives.Count;
            int y1 = 0;
            int y2 = 0;

            // With no alternatives, y1 and y2 stay 0, so the frame is drawn at the top with only
            // its padding height.
            if (altCount > 0)
            {
                AlternativeData altData = _agd.Alternatives[0] as AlternativeData;
                // If the first or last entry is not AlternativeData, nothing is drawn, not even
                // the caption.
                if (altData == null) return;
                int timeId = altData.StartTimeId;
                y1 = _msc.FindSequenceItem(timeId - 1);
                altData = _agd.Alternatives[altCount - 1] as AlternativeData;
                if (altData == null) return;
                int stopId = altData.StopTimeId;
                y2 = _msc.FindSequenceItem(stopId - 1);
            }

            Canvas.SetTop(type, y1 - 20);
            c.Children.Add(type); 

            int x1 = _msc.FindFirstInstanceLabelCenter();
            int x2 = _msc.FindLastInstanceLabelCenter();
            // The frame starts 35 left of x1 and ends 55 right of x2. For example, x1=100 and
            // x2=300 give left 65, width 290 and right edge 355, which the dashed dividers also
            // use.
            rect.Width = x2 - x1 + 90; 
            if (y2 < y1) 
            {
                int t = y2;
                y2 = y1;
                y1 = t;
            }
            // The frame begins 20 above y1 and ends 25 below y2, the same +25 offset each divider
            // takes below its stop position.
            rect.Height = y2 - y1 + 45;
            Canvas.SetLeft( type, x1 - 35); 
            
            Canvas.SetLeft(rect, x1 - 35);
            Canvas.SetTop(rect, y1 - 20);    
            c.Children.Add(rect);

            for (int i=0; i<_agd.Alternatives.Count; i++)
            {
                AlternativeData altData = _agd.Alternatives[i] as AlternativeData;
                int y = GetStartTimePos(i); 
                // A null entry skips its note but still gets a divider below it.
                if (altData != null) _msc.DrawNote(x1 - 30, y + 10, altData.Note); 
                // The last alternative gets its note but no divider, because the frame's bottom
                // edge closes it.
                if (i == _agd.Alternatives.Count - 1) return;
                DoubleCollection collection = new DoubleCollection();
                collection.Add(4d);
                collection.Add(2d); 
                Line line = new Line();
                line.StrokeDashArray = collection;
                line.Stroke = Brushes.DarkGray;
                line.X1 = x1 - 35; 
                line.X2 = x2 + 55; 
                line.Y1 = GetStopTimePos(i ) + 25;
                line.Y2 = line.Y1;
                c.Children.Add(line); 
            }            
        }
    }
}
