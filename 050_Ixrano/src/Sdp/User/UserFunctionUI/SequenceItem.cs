/*
 * Base for drawable sequence chart items: subclasses draw onto a canvas at a y position and report
 * one from _yPos.
 */
using System.Windows.Controls;
using Ixrano.Sdp.UserFunction.User;
using System.Windows;
using Ixrano.Sdp.UserFunction.UI;

namespace Ixrano.Sdp.User.UserFunctionUI
{
    public abstract class SequenceItem
    {
        private const int TOP = 50;
        protected int _yPos;

        public abstract int  GetItemYPos();

        public abstract void Draw(Canvas c, int yPos);
    }
}
