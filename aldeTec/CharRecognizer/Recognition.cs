using System.Drawing;
using Microsoft.Ink;

namespace aldeTec.CharRecognizer
{
    /// <summary>
    /// What a group of strokes was recognised as: the top result and its alternates, with the
    /// strokes' bounding box, x-height and baseline.
    /// </summary>
    public class Recognition
    {
        public Result alt;
        public Result[] alts;
        public Strokes strokes;
        public Rectangle bbox;
        public int xheight;
        public int baseline;

        /// <summary>
        /// The last argument is not read by the layout code.
        /// </summary>
        public Recognition(Strokes strokes, string alt, int baseline, int xheight, bool flag)
        {
            this.strokes = strokes;
            this.alt = new Result(alt);
            alts = new Result[] { this.alt };
            bbox = strokes.GetBoundingBox();
            this.baseline = baseline;
            this.xheight = xheight;
        }

        /// <summary>
        /// Moves the box, x-height and baseline; the strokes are moved by their owner.
        /// </summary>
        public void Offset(int dx, int dy)
        {
            bbox.Offset(dx, dy);
            xheight += dy;
            baseline += dy;
        }

        public class Result
        {
            public enum Special { None, Ellipses }

            /// <summary>
            /// 0 when the result is not a single character.
            /// </summary>
            public char Character;
            public string Word;
            public Special Other;

            /// <summary>
            /// The ellipsis character is the Special Ellipses, any other single character a
            /// Character, and longer text, such as "+/-", a Word.
            /// </summary>
            public Result(string alt)
            {
                if (alt == ToChar(Special.Ellipses).ToString())
                    Other = Special.Ellipses;
                else if (alt.Length == 1)
                    Character = alt[0];
                else
                    Word = alt;
            }

            public string Label()
            {
                return Character != 0 ? Character.ToString() : Word ?? ToChar(Other).ToString();
            }

            public static char ToChar(Special s) { return s == Special.Ellipses ? '\u2026' : ' '; }

            public static bool operator ==(Result r, Special s) { return r.Other == s; }
            public static bool operator !=(Result r, Special s) { return r.Other != s; }
        }
    }
}
