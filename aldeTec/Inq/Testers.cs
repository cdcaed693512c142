using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace aldeTec.Inq
{
    /// <summary>
    /// A tap: a stroke whose box is at most 6 by 6.
    /// </summary>
    public static class TapTester
    {
        public static bool IsTap(Stroq s)
        {
            Rect box = Shape.Box(s.Points);
            return box.Width <= 6 && box.Height <= 6;
        }
    }

    /// <summary>
    /// A flick: not a tap, with ends at least 20 apart and at least 0.9 of its path length apart.
    /// </summary>
    public static class FlickTester
    {
        public static bool IsFlick(Stroq s)
        {
            Point[] p = s.Points;
            return !TapTester.IsTap(s) && Shape.IsStraight(p, 0, p.Length - 1) && (p[p.Length - 1] - p[0]).Length >= 20;
        }
    }

    /// <summary>
    /// Closed shapes: a loop is at least 60 long with ends closer than a fifth of its length.
    /// </summary>
    public static class LoopTester
    {
        public static bool IsLoop(Stroq s)
        {
            Point[] p = s.Points;
            double length = Shape.Length(p, 0, p.Length - 1);
            return length >= 60 && (p[p.Length - 1] - p[0]).Length < length / 5;
        }

        /// <summary>
        /// A loop that encloses at least 0.8 of its box's area.
        /// </summary>
        public static bool IsBox(Stroq s)
        {
            Point[] p = s.Points;
            double area = 0;
            for (int i = 0; i < p.Length; i++)
            {
                Point a = p[i], b = p[(i + 1) % p.Length];
                area += a.X * b.Y - b.X * a.Y;
            }
            Rect box = Shape.Box(p);
            return IsLoop(s) && Math.Abs(area) / 2 >= 0.8 * box.Width * box.Height;
        }

        /// <summary>
        /// A loop whose points all lie within 25% of their mean distance from their centroid.
        /// </summary>
        public static bool IsCircle(Stroq s)
        {
            Point[] p = s.Points;
            Point centre = Shape.Centroid(p);
            double mean = p.Average(q => (q - centre).Length);
            return IsLoop(s) && p.All(q => Math.Abs((q - centre).Length - mean) <= 0.25 * mean);
        }
    }

    /// <summary>
    /// Back-and-forth strokes, counted in reversals of direction; moves under 3 are ignored.
    /// </summary>
    public static class ScribbleTester
    {
        public static bool IsScribble(Stroq s) { return Reversals(s.Points.Select(p => p.X)) >= 4; }

        /// <summary>
        /// Up and down at least 4 times while x keeps one direction.
        /// </summary>
        public static bool IsWiggle(Stroq s)
        {
            Point[] p = s.Points;
            return Reversals(p.Select(q => q.Y)) >= 4 && Reversals(p.Select(q => q.X)) == 0;
        }

        static int Reversals(IEnumerable<double> values)
        {
            int reversals = 0, direction = 0;
            double anchor = values.First();
            foreach (double v in values)
            {
                if (Math.Abs(v - anchor) < 3)
                    continue;
                int d = Math.Sign(v - anchor);
                if (direction != 0 && d != direction) reversals++;
                direction = d;
                anchor = v;
            }
            return reversals;
        }
    }

    /// <summary>
    /// A caret: two straight legs meeting at the stroke's highest point (^) or lowest point (v),
    /// the apex between a quarter and three quarters of the way along, each end at least half the
    /// stroke's height from the apex.
    /// </summary>
    public static class CaretTester
    {
        public static bool IsCaret(Stroq s, bool up, out Point apex)
        {
            Point[] p = s.Points;
            int top = 0;
            for (int i = 1; i < p.Length; i++)
                if (up ? p[i].Y < p[top].Y : p[i].Y > p[top].Y) top = i;
            apex = p[top];
            double along = Shape.Length(p, 0, top) / Shape.Length(p, 0, p.Length - 1);
            double height = Shape.Box(p).Height;
            return along >= 0.25 && along <= 0.75 && Shape.IsStraight(p, 0, top) && Shape.IsStraight(p, top, p.Length - 1) &&
                Math.Abs(p[0].Y - apex.Y) >= height / 2 && Math.Abs(p[p.Length - 1].Y - apex.Y) >= height / 2;
        }
    }

    static class Shape
    {
        public static Rect Box(Point[] p)
        {
            Rect box = new Rect(p[0], p[0]);
            foreach (Point q in p) box.Union(q);
            return box;
        }

        public static double Length(Point[] p, int from, int to)
        {
            double length = 0;
            for (int i = from; i < to; i++) length += (p[i + 1] - p[i]).Length;
            return length;
        }

        /// <summary>
        /// True when the ends of the run are at least 0.9 of its path length apart.
        /// </summary>
        public static bool IsStraight(Point[] p, int from, int to)
        {
            return (p[to] - p[from]).Length >= 0.9 * Length(p, from, to);
        }

        public static Point Centroid(Point[] p)
        {
            return new Point(p.Average(q => q.X), p.Average(q => q.Y));
        }
    }
}
