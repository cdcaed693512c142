using System.Windows;
using System.Windows.Controls;
using aldeTec.Geom;

namespace aldeTec.WPFHelp
{
    public static class WPFUtil
    {
        /// <summary>
        /// The element's box in its parent canvas, with its render transform applied. An element
        /// not yet laid out is measured by the Width and Height set on it.
        /// </summary>
        public static Rct GetBounds(FrameworkElement e)
        {
            Rect r = new Rect(0, 0, Length(e.ActualWidth, e.Width), Length(e.ActualHeight, e.Height));
            r.Transform(e.RenderTransform.Value);
            r.Offset(Position(Canvas.GetLeft(e)), Position(Canvas.GetTop(e)));
            return r;
        }

        static double Length(double actual, double set) { return actual > 0 || double.IsNaN(set) ? actual : set; }
        static double Position(double p) { return double.IsNaN(p) ? 0 : p; }
    }
}
