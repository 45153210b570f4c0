/*
 * Holds a display text and an image path as a mutable pair, both set by the constructor.
 */
using System.Windows;
using System.Windows.Controls;

namespace Ixrano.Sdp.UserFramework.UI
{
    public class LegendData
    {
        public LegendData(string text, string imagePath)
        {
            Text = text;
            ImagePath = imagePath;
        }

        public string Text { get; set; }
        public string ImagePath { get; set; }
    }
}
