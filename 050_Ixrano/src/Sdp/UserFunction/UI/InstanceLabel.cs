/*
 * Wraps a WPF label and its left edge, and works out its horizontal centre and padded width from
 * the label's ActualWidth when the label is given. AddLabel swaps in a new label and recomputes
 * both values.
 */
using System.Windows.Controls;

namespace Ixrano.Sdp.UserFunction.UI
{
  public class InstanceLabel
  {
    private Label _label;
    private int _left;
    private int _center;
    private int _width;

    public InstanceLabel(Label l, string name, int left)
    {
      _label = l;
      _left = left;
      // For a 60-pixel-wide label at left 100, the centre is 130 and the width is 65. ActualWidth
      // stays 0 until the label has been laid out.
      _center = (int)_label.ActualWidth / 2 + left;
      _width = (int)_label.ActualWidth + 5; //Add a 5 pixel margin
    }

    public void AddLabel(Label l, int left)
    {
      _label = l;
      _left = left;
      _center = (int)_label.ActualWidth / 2 + _left;
      _width = (int)_label.ActualWidth + 5; //Add a 5 pixel margin
    }

    //Public
    public int Center
    {
      get { return _center; }
    }

    public int Height
    {
      get { return (int)_label.ActualHeight; }
    }

    public int Left
    {
      get { return _left; }
      // Setting Left leaves Center unchanged; only AddLabel recomputes Center.
      set { _left = value; }
    }

    public string Name
    {
      get { return _label.Content.ToString(); }
    }

    public int Width
    {
      get { return _width; }
    }

    public Label Label
    {
      get { return _label; }
    }
  }
}
