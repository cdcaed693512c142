// Stand-in for the Windows ink library Microsoft.Ink, which runs only on Windows: ink made of
// strokes of integer points, with the bounding boxes, moves and stroke collections that the
// recognizer uses.
using System.Collections;
using System.Collections.Generic;
using System.Drawing;

namespace Microsoft.Ink
{
    public class Ink
    {
        int _nextId = 1;

        public Strokes CreateStrokes() { return new Strokes(this); }

        /// <summary>
        /// A new stroke through the points, with an id unique in this ink.
        /// </summary>
        public Stroke CreateStroke(Point[] points) { return new Stroke(_nextId++, points); }
    }

    public class Stroke
    {
        readonly Point[] _points;
        public int Id { get; }

        internal Stroke(int id, Point[] points)
        {
            Id = id;
            _points = (Point[])points.Clone();
        }

        public Rectangle GetBoundingBox()
        {
            int left = int.MaxValue, top = int.MaxValue, right = int.MinValue, bottom = int.MinValue;
            foreach (Point p in _points)
            {
                left = System.Math.Min(left, p.X); top = System.Math.Min(top, p.Y);
                right = System.Math.Max(right, p.X); bottom = System.Math.Max(bottom, p.Y);
            }
            return _points.Length == 0 ? Rectangle.Empty : Rectangle.FromLTRB(left, top, right, bottom);
        }

        public void Move(int dx, int dy)
        {
            for (int i = 0; i < _points.Length; i++)
                _points[i].Offset(dx, dy);
        }
    }

    public class Strokes : IEnumerable<Stroke>
    {
        readonly List<Stroke> _strokes = new List<Stroke>();
        public Ink Ink { get; }

        internal Strokes(Ink ink) { Ink = ink; }

        public Stroke this[int index] { get { return _strokes[index]; } }
        public int Count { get { return _strokes.Count; } }
        public void Add(Stroke stroke) { _strokes.Add(stroke); }
        public void Add(Strokes strokes) { _strokes.AddRange(strokes._strokes); }

        public Rectangle GetBoundingBox()
        {
            Rectangle r = Rectangle.Empty;
            foreach (Stroke s in _strokes)
                r = r.IsEmpty ? s.GetBoundingBox() : Rectangle.Union(r, s.GetBoundingBox());
            return r;
        }

        public IEnumerator<Stroke> GetEnumerator() { return _strokes.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
}
