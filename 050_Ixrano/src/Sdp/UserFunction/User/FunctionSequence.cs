/*
 * Draws one function step of a sequence chart as a small white square on its source instance's
 * column, with the step's note beside it. The column x is fixed at construction, and each Draw
 * records the y it used.
 */
using System.Windows.Controls;
using System.Windows.Media;
using Ixrano.Sdp.UserFunction.User;
using System.Windows.Shapes;
using System.Windows;
using Ixrano.Sdp.UserFunction.UI;

namespace Ixrano.Sdp.UserFunction.User
{
    public class FunctionSequence : Ixrano.Sdp.User.UserFunctionUI.SequenceItem
    {      
        private readonly Rectangle rect; 
        private readonly int _x1;
        private readonly SequenceFunctionData _sfd;
        private readonly Ixrano.Sdp.UserFunction.UI.Msc _msc;

        public FunctionSequence(SequenceFunctionData sfd, Ixrano.Sdp.UserFunction.UI.Msc m)
        {
            _sfd = sfd;
            _msc = m;
            rect = new Rectangle();
            rect.Width = 20;
            rect.Height = 20;
            rect.Stroke = Brushes.Black;
            rect.Fill = Brushes.White;
            Panel.SetZIndex(rect, 5);
            // Horizontal center of the source instance, looked up once, so later layout changes in
            // Msc are not picked up.
            _x1 = m.GetInstanceItemSource(_sfd.Source);
        }
         
        public override int GetItemYPos()
        {
            return _yPos;
        }

        public override void  Draw(Canvas c, int yPos)
        {
            _yPos = yPos;
            // The square is centered on (_x1, yPos). For example, _x1=100 and yPos=200 put it at
            // left 90 and top 190, and the note at (115, 192).
            Canvas.SetLeft(rect, _x1 - rect.Width/2);
            Canvas.SetTop(rect, yPos - rect.Height/2);
            rect.Fill = Brushes.White;
            // A z-index of 5 keeps the square above elements left at the default z-index.
            Panel.SetZIndex(rect, 5);  
            _msc.DrawNote( _x1 + 15, yPos - 8, _sfd.Note);  
            c.Children.Add(rect); 
        }
    }
}
