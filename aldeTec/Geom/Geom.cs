using System.Windows;
using System.Windows.Media;

namespace aldeTec.Geom
{
    /// <summary>
    /// A point; a WPF Point converts to it.
    /// </summary>
    public struct Pt
    {
        public double X, Y;
        public Pt(double x, double y) { X = x; Y = y; }
        public static implicit operator Pt(Point p) { return new Pt(p.X, p.Y); }
    }

    /// <summary>
    /// A displacement or a pair of scale factors.
    /// </summary>
    public struct Vec
    {
        public double X, Y;
        public Vec(double x, double y) { X = x; Y = y; }
    }

    /// <summary>
    /// An affine transform, interchangeable with WPF's Matrix; a * b applies a first, then b.
    /// </summary>
    public struct Mat
    {
        Matrix _m;
        public Mat(Matrix m) { _m = m; }

        public static Mat Translate(Pt offset)
        {
            Matrix m = Matrix.Identity;
            m.Translate(offset.X, offset.Y);
            return new Mat(m);
        }
        public static Mat Scale(Vec scale, Pt centre)
        {
            Matrix m = Matrix.Identity;
            m.ScaleAt(scale.X, scale.Y, centre.X, centre.Y);
            return new Mat(m);
        }
        public static Mat operator *(Mat a, Mat b) { return new Mat(a._m * b._m); }
        public static implicit operator Matrix(Mat m) { return m._m; }
        public static implicit operator Mat(Matrix m) { return new Mat(m); }
    }

    /// <summary>
    /// An axis-aligned rectangle, interchangeable with WPF's Rect.
    /// </summary>
    public struct Rct
    {
        Rect _r;
        public Rct(Rect r) { _r = r; }
        public bool IntersectsWith(Rct other) { return _r.IntersectsWith(other._r); }
        public Pt Center { get { return new Pt(_r.X + _r.Width / 2, _r.Y + _r.Height / 2); } }
        public static implicit operator Rect(Rct r) { return r._r; }
        public static implicit operator Rct(Rect r) { return new Rct(r); }
    }
}
