/*
 * Recognises one-stroke shapes with the $1 method and turns them into text. Test1 resamples the
 * stroke to 64 points, rotates, scales and centres it the same way as every template, then scores
 * it against each template whose name is in _names. It keeps the best name in _match, and Fire
 * reads that field, so Fire must follow a Test1 that returned true on the same instance. The
 * templates are loaded and normalised once, the first time the type is used.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace aldeTec.Inq
{
    /// <summary>
    /// A stroke that the $1 recognizer matches to the template of one of the names with a score of
    /// at least 0.8: the stroke is replaced by that name as text. The templates, one stroke a
    /// line, ship in DollarTemplates.txt.
    /// </summary>
    public class DollarCommand : Gesture
    {
        /// <summary>
        /// Both the stroke and the templates are cut to exactly this many points, so the two point
        /// arrays line up index by index.
        /// </summary>
        const int Samples = 64;
        const double Square = 250;
        static readonly List<KeyValuePair<string, Point[]>> Templates = LoadTemplates();
        InqScene _can;
        string[] _names;
        string _match;

        public DollarCommand(InqScene can, string[] names)
        {
            _can = can;
            _names = names;
        }

        public override bool Test1(Stroq s)
        {
            Point[] candidate = Normalize(s.Points);
            double best = 0.8;
            _match = null;
            // Templates for names this command was not given are skipped. Because the test is >=,
            // a later template with an equal score replaces an earlier one.
            foreach (KeyValuePair<string, Point[]> t in Templates.Where(t => _names.Contains(t.Key)))
            {
                double distance = Enumerable.Range(0, Samples).Average(i => (candidate[i] - t.Value[i]).Length);
                // The divisor is half the square's diagonal, about 176.8. An average distance of
                // 17.7 scores 0.9, and anything above about 35.4 falls under the 0.8 threshold.
                double score = 1 - distance / (0.5 * Math.Sqrt(2 * Square * Square));
                if (score >= best)
                {
                    best = score;
                    _match = t.Key;
                }
            }
            return _match != null;
        }

        public override void Fire(Stroq[] strokes)
        {
            Rect box = strokes[0].GetBounds();
            // The font size is the stroke's height, so the text covers roughly the area that was
            // drawn.
            _can.AddWithUndo(new TextBlock { Text = _match, FontSize = box.Height }, box.TopLeft);
        }

        /// <summary>
        /// Resampled, rotated by the indicative angle, scaled to the square and centred on the
        /// origin.
        /// </summary>
        static Point[] Normalize(Point[] points)
        {
            Point[] p = Resample(points);
            Point c = Shape.Centroid(p);
            Matrix rotate = Matrix.Identity;
            // Rotating by minus the angle from the first point to the centroid puts the first
            // point level with the centroid, to its left, whatever direction the shape was drawn
            // in. Matrix.Transform(Point[]) changes the array in place.
            rotate.RotateAt(-Math.Atan2(c.Y - p[0].Y, c.X - p[0].X) * 180 / Math.PI, c.X, c.Y);
            rotate.Transform(p);
            Rect box = Shape.Box(p);
            // The scaling is done about the origin and is not uniform, so the box becomes 250 by
            // 250. The offset this leaves is removed by re-centring below.
            p = p.Select(q => new Point(q.X * Square / box.Width, q.Y * Square / box.Height)).ToArray();
            c = Shape.Centroid(p);
            return p.Select(q => new Point(q.X - c.X, q.Y - c.Y)).ToArray();
        }

        /// <summary>
        /// Samples points equally spaced along the path.
        /// </summary>
        static Point[] Resample(Point[] points)
        {
            // The interval divides the path into 63 gaps. For example, a path 126 long gives a
            // sample every 2 units.
            double interval = Shape.Length(points, 0, points.Length - 1) / (Samples - 1), run = 0;
            List<Point> path = new List<Point>(points), result = new List<Point> { points[0] };
            for (int i = 1; i < path.Count; i++)
            {
                double d = (path[i] - path[i - 1]).Length;
                if (d > 0 && run + d >= interval)
                {
                    Point q = path[i - 1] + (interval - run) / d * (path[i] - path[i - 1]);
                    result.Add(q);
                    // The new sample is inserted into the path, so the next segment is measured
                    // from it and one long segment can yield several samples.
                    path.Insert(i, q);
                    run = 0;
                }
                else
                    run += d;
            }
            // Rounding can leave the last sample out.
            while (result.Count < Samples) result.Add(points[points.Length - 1]);
            return result.Take(Samples).ToArray();
        }

        static List<KeyValuePair<string, Point[]>> LoadTemplates()
        {
            List<KeyValuePair<string, Point[]>> templates = new List<KeyValuePair<string, Point[]>>();
            using (StreamReader r = new StreamReader(typeof(DollarCommand).Assembly.GetManifestResourceStream("DollarTemplates.txt")))
                for (string line = r.ReadLine(); line != null; line = r.ReadLine())
                {
                    string[] parts = line.Split(' ');
                    // Each line holds a name and then points separated by spaces, each point
                    // written in the form Point.Parse reads.
                    templates.Add(new KeyValuePair<string, Point[]>(parts[0], Normalize(parts.Skip(1).Select(Point.Parse).ToArray())));
                }
            return templates;
        }
    }
}
