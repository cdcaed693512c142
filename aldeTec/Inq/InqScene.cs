/*
 * A drawing surface that turns mouse input into strokes. Mouse down starts a live stroke in the
 * ink presenter, mouse moves extend it, and mouse up takes it out again and hands it to Commands
 * with the button that drew it. What the command set keeps comes back through AddNoUndo or
 * AddWithUndo, which add it to _stroqs and the presenter; elements go to _elements and Children.
 * Every *WithUndo call pushes its inverse onto one stack, and Undo pops one entry. Select and
 * ShowHeld place the floating panel and the gesture prompt. Commands must be set before the first
 * stroke ends.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using aldeTec.Geom;
using aldeTec.WPFHelp;

namespace aldeTec.Inq
{
    /// <summary>
    /// A canvas that collects pen or mouse strokes, shows them and hands each to its Commands, which
    /// the page sets in its init(); what no gesture takes is kept as ink. Pictures, text and other elements sit beside the ink.
    /// </summary>
    public class InqScene : Canvas
    {
        /// <summary>
        /// Draws kept ink, the stroke being drawn and a held stroke. Only kept ink is listed in
        /// _stroqs.
        /// </summary>
        readonly InkPresenter _ink = new InkPresenter();
        readonly List<Stroq> _stroqs = new List<Stroq>();
        readonly List<FrameworkElement> _elements = new List<FrameworkElement>();
        /// <summary>
        /// Inverse actions, newest on top. There is no redo.
        /// </summary>
        readonly Stack<Action> _undo = new Stack<Action>();
        /// <summary>
        /// Non-null from mouse down to mouse up. While it is set, a second button press is ignored.
        /// </summary>
        Stroke _drawing;
        bool _rightButton;
        /// <summary>
        /// Shown in the presenter but not part of _stroqs until the command set keeps it.
        /// </summary>
        Stroq _held;

        public event StroqHandler StroqAddedEvent;
        public event StroqHandler StroqRemovedEvent;

        public IEnumerable<Stroq> Stroqs { get { return _stroqs; } }
        public IEnumerable<FrameworkElement> Elements { get { return _elements; } }
        public DrawingAttributes DefaultDrawingAttributes { get; private set; }
        public Feedback Feedback { get; private set; }
        public Selection Selection { get; private set; }
        public CommandSet Commands { get; set; }

        public InqScene()
        {
            // This call is virtual, so an override runs before a derived constructor's body.
            init();
        }

        /// <summary>
        /// Reads back the ink that getObjectData wrote.
        /// </summary>
        protected InqScene(SerializationInfo info, StreamingContext context)
            : this()
        {
            // Strokes are restored without undo entries, so Undo cannot remove loaded ink. Only
            // ink is in this data; pictures and text are not restored.
            using (MemoryStream ms = new MemoryStream((byte[])info.GetValue("Ink", typeof(byte[]))))
                foreach (Stroke s in new StrokeCollection(ms))
                    AddNoUndo(new Stroq(s));
        }

        protected void getObjectData(SerializationInfo info, StreamingContext context)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                // The strokes are saved in Ink Serialized Format as one byte array under the key
                // "Ink".
                new StrokeCollection(_stroqs.Select(s => s.BackingStroke)).Save(ms);
                info.AddValue("Ink", ms.ToArray());
            }
        }

        protected virtual void init()
        {
            // A non-null background lets the canvas receive mouse input on its empty areas as
            // well.
            Background = Brushes.White;
            // New strokes take a clone of these attributes, so later changes here do not alter
            // strokes already drawn.
            DefaultDrawingAttributes = new DrawingAttributes();
            Feedback = new Feedback();
            Selection = new Selection(new Stroq[0], new FrameworkElement[0]);
            // The ink and the feedback are drawn above the pictures and text.
            SetZIndex(_ink, 1);
            SetZIndex(Feedback.Prompt, 2);
            SetZIndex(Feedback.Floatie, 2);
            Children.Add(_ink);
            Children.Add(Feedback.Prompt);
            Children.Add(Feedback.Floatie);
        }

        protected override void OnMouseDown(MouseButtonEventArgs e)
        {
            base.OnMouseDown(e);
            // Only a left or right press that no child has handled, and that comes while no stroke
            // is in progress, starts a stroke.
            if (e.Handled || _drawing != null || (e.ChangedButton != MouseButton.Left && e.ChangedButton != MouseButton.Right))
                return;
            _rightButton = e.ChangedButton == MouseButton.Right;
            // The clone lets ShowHeld recolour this one stroke without touching the defaults.
            _drawing = new Stroke(new StylusPointCollection(new[] { e.GetPosition(this) }), DefaultDrawingAttributes.Clone());
            _ink.Strokes.Add(_drawing);
            // Capture keeps the move and up events arriving when the pointer leaves the canvas.
            CaptureMouse();
            e.Handled = true;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (_drawing != null)
            {
                Point p = e.GetPosition(this);
                _drawing.StylusPoints.Add(new StylusPoint(p.X, p.Y));
            }
        }

        protected override void OnMouseUp(MouseButtonEventArgs e)
        {
            base.OnMouseUp(e);
            if (_drawing == null)
                return;
            Stroke done = _drawing;
            _drawing = null;
            ReleaseMouseCapture();
            // The live stroke is taken out before the command set decides. It comes back only if
            // it is kept as ink or held.
            _ink.Strokes.Remove(done);
            Commands.Stroke(new Stroq(done), _rightButton);
        }

        public void AddNoUndo(Stroq s)
        {
            _stroqs.Add(s);
            _ink.Strokes.Add(s.BackingStroke);
            if (StroqAddedEvent != null) StroqAddedEvent(s);
        }

        public void AddNoUndo(FrameworkElement e)
        {
            _elements.Add(e);
            Children.Add(e);
        }

        /// <summary>
        /// Makes a change that Undo takes back by running undo.
        /// </summary>
        public void DoWithUndo(Action change, Action undo)
        {
            // The inverse is pushed only after the change returns, so a change that throws leaves
            // nothing to undo.
            change();
            _undo.Push(undo);
        }

        public void Undo()
        {
            if (_undo.Count > 0)
                _undo.Pop()();
        }

        public void AddWithUndo(Stroq s)
        {
            // Undoing goes through Remove, which also drops the stroke from the selection.
            DoWithUndo(() => AddNoUndo(s), () => Remove(new[] { s }, new FrameworkElement[0]));
        }

        public void AddWithUndo(FrameworkElement e)
        {
            DoWithUndo(() => AddNoUndo(e), () => Remove(new Stroq[0], new[] { e }));
        }

        /// <summary>
        /// Places the element with its top left corner at the point.
        /// </summary>
        public void AddWithUndo(FrameworkElement e, Point at)
        {
            SetLeft(e, at.X);
            SetTop(e, at.Y);
            AddWithUndo(e);
        }

        public void RemoveWithUndo(IEnumerable<Stroq> strokes, IEnumerable<FrameworkElement> elements)
        {
            // The sequences are copied first. Lazy queries over _stroqs or _elements would
            // otherwise be enumerated while Remove changes those lists, and undo restores exactly
            // these items, appended at the end.
            List<Stroq> ss = strokes.ToList();
            List<FrameworkElement> es = elements.ToList();
            DoWithUndo(() => Remove(ss, es), () => { ss.ForEach(AddNoUndo); es.ForEach(AddNoUndo); });
        }

        void Remove(IEnumerable<Stroq> strokes, IEnumerable<FrameworkElement> elements)
        {
            foreach (Stroq s in strokes)
            {
                _stroqs.Remove(s);
                _ink.Strokes.Remove(s.BackingStroke);
                if (StroqRemovedEvent != null) StroqRemovedEvent(s);
            }
            foreach (FrameworkElement e in elements)
            {
                _elements.Remove(e);
                Children.Remove(e);
            }
            // Removed items leave the selection, and the floating panel is moved or hidden to
            // match.
            Select(Selection.Strokes.Except(strokes), Selection.Elements.Except(elements));
        }

        /// <summary>
        /// Scales the scene by the factor about a point of its own.
        /// </summary>
        public void Zoom(double factor, Pt centre)
        {
            // The new scale is applied before the existing transform, so the centre is in the
            // scene's own coordinates and the zooms build on one another. For example, factor 2
            // about (100,100) moves (150,100) to (200,100) before any earlier zoom applies.
            RenderTransform = new MatrixTransform(Mat.Scale(new Vec(factor, factor), centre) * (Mat)RenderTransform.Value);
        }

        /// <summary>
        /// Makes these the selection, and shows the floating command panel beside it when it is not
        /// empty.
        /// </summary>
        public void Select(IEnumerable<Stroq> strokes, IEnumerable<FrameworkElement> elements)
        {
            Selection = new Selection(strokes, elements);
            Floatie floatie = Feedback.Floatie;
            // Union with an empty rect gives the other rect, so an empty selection leaves the box
            // empty and hides the panel.
            Rect box = Rect.Empty;
            foreach (Stroq s in Selection.Strokes) box.Union(s.GetBounds());
            foreach (FrameworkElement e in Selection.Elements) box.Union(WPFUtil.GetBounds(e));
            floatie.Visibility = box.IsEmpty ? Visibility.Collapsed : Visibility.Visible;
            if (box.IsEmpty)
                return;
            // The panel's top left corner goes at the top right corner of the selection.
            SetLeft(floatie, box.Right);
            SetTop(floatie, box.Top);
        }

        /// <summary>
        /// Shows a stroke that a two-stroke gesture holds, in the gesture colour, with the prompt
        /// beside it; null hides the stroke held before.
        /// </summary>
        public void ShowHeld(Stroq held, string prompt)
        {
            // The previously held stroke is removed even when another one replaces it.
            if (_held != null) _ink.Strokes.Remove(_held.BackingStroke);
            _held = held;
            Feedback.Prompt.Visibility = held == null ? Visibility.Collapsed : Visibility.Visible;
            if (held == null)
                return;
            // This changes the stroke's own cloned attributes. The command set sets the default
            // colour again if it keeps the stroke as ink.
            held.BackingStroke.DrawingAttributes.Color = Feedback.GestureColor;
            _ink.Strokes.Add(held.BackingStroke);
            Feedback.Prompt.Text = prompt;
            Rect box = held.GetBounds();
            SetLeft(Feedback.Prompt, box.Right);
            SetTop(Feedback.Prompt, box.Bottom);
        }
    }

    /// <summary>
    /// A snapshot: lazy sequences are read once into lists when the selection is made.
    /// </summary>
    public class Selection
    {
        public readonly List<Stroq> Strokes;
        public readonly List<FrameworkElement> Elements;

        public Selection(IEnumerable<Stroq> strokes, IEnumerable<FrameworkElement> elements)
        {
            Strokes = strokes.ToList();
            Elements = elements.ToList();
        }
    }

    /// <summary>
    /// What the scene shows about gestures and the selection.
    /// </summary>
    public class Feedback
    {
        /// <summary>
        /// The scene's init adds this one prompt and this one panel as children, above the ink.
        /// </summary>
        public readonly Color GestureColor = Colors.Orange;
        public readonly TextBlock Prompt = new TextBlock { Foreground = Brushes.Orange, Visibility = Visibility.Collapsed };
        public readonly Floatie Floatie = new Floatie(new SelectionToolbar());
    }

    /// <summary>
    /// The panel that floats beside the selection, holding its commands.
    /// </summary>
    public class Floatie : Border
    {
        public FrameworkElement CommandPanel { get; private set; }

        public Floatie(FrameworkElement commandPanel)
        {
            Child = CommandPanel = commandPanel;
            Visibility = Visibility.Collapsed;
        }
    }

    /// <summary>
    /// Holds a single ToolBar, exposed so that commands can be added to the panel.
    /// </summary>
    public class SelectionToolbar : ToolBarTray
    {
        public ToolBar ToolBar { get; private set; }

        public SelectionToolbar()
        {
            ToolBar = new ToolBar();
            ToolBars.Add(ToolBar);
        }
    }
}
