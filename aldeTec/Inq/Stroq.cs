/*
 * Wraps a WPF ink stroke so the scene can read its points and bounds and transform it in place.
 * The testers classify a stroke by its Points.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Ink;
using System.Windows.Input;
using aldeTec.Geom;

namespace aldeTec.Inq
{
    public delegate void StroqHandler(Stroq s);

    /// <summary>
    /// A stroke of the scene, wrapping a WPF ink stroke.
    /// </summary>
    public class Stroq
    {
        public Stroke BackingStroke { get; private set; }

        public Stroq(Stroke stroke) { BackingStroke = stroke; }
        public Stroq(IEnumerable<Point> points, DrawingAttributes attributes)
            : this(new Stroke(new StylusPointCollection(points), attributes.Clone())) { }

        public Rct GetBounds() { return BackingStroke.GetBounds(); }
        /// <summary>
        /// Passing false leaves the stylus tip shape untransformed.
        /// </summary>
        public void XformBy(Mat m) { BackingStroke.Transform(m, false); }
        /// <summary>
        /// Builds a new array on each read, so changing it leaves the stroke unchanged.
        /// </summary>
        public Point[] Points { get { return BackingStroke.StylusPoints.Select(p => p.ToPoint()).ToArray(); } }
    }
}
