/*
 * Places an alternative item on a sequence chart. The constructor looks up the x position of the
 * source instance through the Msc object and builds a dotted black line once. Draw then has Msc
 * draw the note at that x and the given y, and adds the line, 140 pixels long, starting at the
 * same point.
 */
using System.Windows;

namespace Ixrano.Sdp.User.UserFunctionUI
{
  public class Alternative : SequenceItem
  {
    private int _x1;
    private UserFunction.User.AlternativeData _ad;
    private UserFunction.UI.Msc _msc;

    private System.Windows.Shapes.Line dottedLine;

    public Alternative(UserFunction.User.AlternativeData ad, UserFunction.UI.Msc m)
    {
      _ad = ad;
      _msc = m;

      _x1 = m.GetInstanceItemSource(_ad.Source);

      dottedLine = new System.Windows.Shapes.Line();
      System.Windows.Media.DoubleCollection d = new System.Windows.Media.DoubleCollection();
      // A dash of 1 and a gap of 1 (in units of stroke thickness) give the dotted look.
      d.Add(1);
      d.Add(1);
      dottedLine.StrokeDashArray = d;
      dottedLine.Stroke = System.Windows.Media.Brushes.Black;
    }

    public override int GetItemYPos()
    {
      return 0;
    }

    public override void Draw(System.Windows.Controls.Canvas c, int yPos)
    {
      _msc.DrawNote(_x1, yPos, _ad.Note);

      dottedLine.X1 = _x1;
      dottedLine.X2 = _x1 + 140;
      dottedLine.Y1 = yPos;
      dottedLine.Y2 = dottedLine.Y1;
      c.Children.Add(dottedLine);
    }
  }
}
