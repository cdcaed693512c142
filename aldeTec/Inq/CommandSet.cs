using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Ink;
using System.Windows.Media;

namespace aldeTec.Inq
{
    public delegate bool NonGestureHandler(object sender, Stroq s);

    /// <summary>
    /// Decides what each stroke of the scene is: the left-button gestures of _gest are tried in
    /// order, the right-button ones of _right likewise, and a stroke that none takes is kept as
    /// ink. A stroke that passes a two-stroke gesture's Test1 is held, in the gesture colour with
    /// the prompt shown, until the next stroke decides by Test2.
    /// </summary>
    public class CommandSet
    {
        protected InqScene _can;
        protected List<Gesture> _gest = new List<Gesture>();
        protected List<Gesture> _right = new List<Gesture>();
        protected List<CommandEditor> _editors;
        readonly List<TwoStrokeGesture> _pending = new List<TwoStrokeGesture>();
        Stroq _held;

        /// <summary>
        /// Asked first about each left-button stroke: a handler that returns true claims the stroke
        /// as a non-gesture, and it is kept as ink without trying the gestures.
        /// </summary>
        public event NonGestureHandler NonGestureEvent;

        public CommandSet(InqScene scene)
        {
            _can = scene;
            _editors = InitEditors();
            InitGestures();
            InitRightGestures();
        }

        protected virtual void InitGestures() { _gest.Clear(); }
        protected virtual void InitRightGestures() { _right.Clear(); }
        protected virtual List<CommandEditor> InitEditors() { return new List<CommandEditor>(); }

        public void Stroke(Stroq s, bool rightButton)
        {
            if (_held != null)
            {
                Stroq first = _held;
                List<TwoStrokeGesture> pending = new List<TwoStrokeGesture>(_pending);
                _held = null;
                _pending.Clear();
                _can.ShowHeld(null, null);
                foreach (TwoStrokeGesture g in pending)
                    if (g.Test2(s, first))
                    {
                        g.Fire(new Stroq[] { first, s });
                        return;
                    }
                first.BackingStroke.DrawingAttributes.Color = _can.DefaultDrawingAttributes.Color;
                _can.AddWithUndo(first);
            }
            if (!rightButton && NonGestureEvent != null && NonGestureEvent(this, s))
            {
                _can.AddWithUndo(s);
                return;
            }
            foreach (Gesture g in rightButton ? _right : _gest)
            {
                if (!g.Test1(s))
                    continue;
                TwoStrokeGesture two = g as TwoStrokeGesture;
                if (two != null)
                    _pending.Add(two);
                else if (_pending.Count == 0)
                {
                    g.Fire(new Stroq[] { s });
                    return;
                }
            }
            if (_pending.Count == 0)
            {
                _can.AddWithUndo(s);
                return;
            }
            _held = s;
            _can.ShowHeld(s, string.Join(" ", _pending.Select(g => g.Prompt).Where(p => p != "")));
        }
    }

    /// <summary>
    /// A gesture: a test on a stroke and an action on the scene.
    /// </summary>
    public abstract class Gesture
    {
        /// <summary>
        /// True when the stroke has this gesture's shape; for a two-stroke gesture, the first
        /// stroke's.
        /// </summary>
        public abstract bool Test1(Stroq s);
        public abstract void Fire(Stroq[] strokes);

        /// <summary>
        /// What handwriting analysis reads in the strokes, or null when it reads nothing.
        /// </summary>
        protected static string Read(IEnumerable<Stroq> strokes)
        {
            InkAnalyzer ana = new InkAnalyzer();
            foreach (Stroq s in strokes) ana.AddStroke(s.BackingStroke);
            AnalysisStatus stat = ana.Analyze();
            string read = ana.GetRecognizedString();
            return stat.Successful && read != "Other" ? read : null;
        }

        protected static Geometry Polygon(Point[] points)
        {
            return new PathGeometry(new[] { new PathFigure(points[0], new[] { new PolyLineSegment(points.Skip(1), true) }, true) });
        }
    }

    public abstract class TwoStrokeGesture : Gesture
    {
        public abstract bool Test2(Stroq s, Stroq prev);
        public abstract string Prompt { get; }
    }

    /// <summary>
    /// A flick, then a stroke that handwriting analysis reads as one of the characters.
    /// </summary>
    public abstract class FlickCommand : TwoStrokeGesture
    {
        readonly string _chars;

        protected FlickCommand(string chars) { _chars = chars; }

        public override bool Test1(Stroq s) { return FlickTester.IsFlick(s); }

        public override bool Test2(Stroq s, Stroq prev)
        {
            string read = Read(new[] { s });
            return read != null && read.Length == 1 && _chars.Contains(read);
        }

        public override string Prompt { get { return _chars; } }
    }

    /// <summary>
    /// A mode of the command set: while a mode is Enabled, the command set chooses that mode's
    /// gestures. A mode holds no other state.
    /// </summary>
    public class CommandEditor
    {
        public bool Enabled { get; set; }
    }

    public class MathEditor : CommandEditor
    {
        public MathEditor(InqScene scene) { }
    }

    public class CurveEditing : CommandEditor
    {
        public CurveEditing(InqScene scene) { }
    }
}
