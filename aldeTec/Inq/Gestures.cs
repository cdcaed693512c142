using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using Microsoft.Win32;
using aldeTec.WPFHelp;

namespace aldeTec.Inq
{
    /// <summary>
    /// Flick, then z: undo the last change.
    /// </summary>
    public class UndoCommand : FlickCommand
    {
        InqScene _can;
        public UndoCommand(InqScene can) : base("zZ") { _can = can; }
        public override void Fire(Stroq[] strokes) { _can.Undo(); }
    }

    /// <summary>
    /// Flick, then p: the clipboard's picture or text at the flick.
    /// </summary>
    public class PasteCommand : FlickCommand
    {
        InqScene _can;
        public PasteCommand(InqScene can, string chars) : base(chars) { _can = can; }
        public override void Fire(Stroq[] strokes)
        {
            if (Clipboard.ContainsImage())
                _can.AddWithUndo(new Image { Source = Clipboard.GetImage() }, strokes[0].Points[0]);
            else if (Clipboard.ContainsText())
                _can.AddWithUndo(new TextBlock { Text = Clipboard.GetText() }, strokes[0].Points[0]);
        }
    }

    /// <summary>
    /// Flick, then s: a picture of the page on the clipboard.
    /// </summary>
    public class SnapshotCommand : FlickCommand
    {
        InqScene _can;
        public SnapshotCommand(InqScene can, string chars) : base(chars) { _can = can; }
        public override void Fire(Stroq[] strokes)
        {
            RenderTargetBitmap picture = new RenderTargetBitmap((int)_can.ActualWidth, (int)_can.ActualHeight, 96, 96, PixelFormats.Pbgra32);
            picture.Render(_can);
            Clipboard.SetImage(picture);
        }
    }

    /// <summary>
    /// Flick, then o: a picture file chosen in an open dialog, placed at the flick.
    /// </summary>
    public class PictureCommand : FlickCommand
    {
        InqScene _can;
        public PictureCommand(InqScene can, string chars) : base(chars) { _can = can; }
        public override void Fire(Stroq[] strokes)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Filter = "Pictures|*.png;*.jpg;*.jpeg;*.gif;*.bmp";
            if (dialog.ShowDialog() == true)
                _can.AddWithUndo(new Image { Source = new BitmapImage(new Uri(dialog.FileName)) }, strokes[0].Points[0]);
        }
    }

    /// <summary>
    /// Flick, then t: a text box at the flick, focused for typing.
    /// </summary>
    public class TextCommand : FlickCommand
    {
        InqScene _can;
        public TextCommand(InqScene can) : base("tT") { _can = can; }
        public override void Fire(Stroq[] strokes)
        {
            TextBox box = new TextBox { MinWidth = 60 };
            _can.AddWithUndo(box, strokes[0].Points[0]);
            // Focus waits until the new box has been laid out.
            box.Dispatcher.BeginInvoke(new Action(() => box.Focus()), DispatcherPriority.Input);
        }
    }

    /// <summary>
    /// A caret, ^ or v: zoom by the factor about its apex.
    /// </summary>
    public abstract class CaretZoomCommand : Gesture
    {
        InqScene _can;
        bool _up;
        double _factor;
        Point _apex;
        protected CaretZoomCommand(InqScene can, bool up, double factor)
        {
            _can = can;
            _up = up;
            _factor = factor;
        }
        public override bool Test1(Stroq s) { return CaretTester.IsCaret(s, _up, out _apex); }
        public override void Fire(Stroq[] strokes) { _can.Zoom(_factor, _apex); }
    }

    /// <summary>
    /// A caret ^: zoom in by 2 about its apex.
    /// </summary>
    public class ZoomInCommand : CaretZoomCommand
    {
        public ZoomInCommand(InqScene can) : base(can, true, 2) { }
    }

    /// <summary>
    /// A caret v: zoom out by 2 about its apex.
    /// </summary>
    public class ZoomOutCommand : CaretZoomCommand
    {
        public ZoomOutCommand(InqScene can) : base(can, false, 0.5) { }
    }

    /// <summary>
    /// A box around ink that handwriting analysis reads: the reading as text under the box.
    /// </summary>
    public class MathCropCommand : Gesture
    {
        InqScene _can;
        string _reading;
        public MathCropCommand(InqScene can) { _can = can; }
        public override bool Test1(Stroq s)
        {
            if (!LoopTester.IsBox(s))
                return false;
            Rect box = s.GetBounds();
            List<Stroq> inside = _can.Stroqs.Where(st => box.Contains(st.GetBounds())).ToList();
            _reading = inside.Count == 0 ? null : Read(inside);
            return _reading != null;
        }
        public override void Fire(Stroq[] strokes)
        {
            _can.AddWithUndo(new TextBlock { Text = _reading }, ((Rect)strokes[0].GetBounds()).BottomLeft);
        }
    }

    /// <summary>
    /// A loop that starts on a picture: the picture is clipped to the loop.
    /// </summary>
    public class ImageCropCommand : Gesture
    {
        InqScene _can;
        Image _picture;
        public ImageCropCommand(InqScene can) { _can = can; }
        public override bool Test1(Stroq s)
        {
            Point start = s.Points[0];
            _picture = _can.Elements.OfType<Image>().LastOrDefault(i => ((Rect)WPFUtil.GetBounds(i)).Contains(start));
            return _picture != null && LoopTester.IsLoop(s);
        }
        public override void Fire(Stroq[] strokes)
        {
            Image picture = _picture;
            GeneralTransform toPicture = _can.TransformToDescendant(picture);
            Geometry clip = Polygon(strokes[0].Points.Select(p => toPicture.Transform(p)).ToArray());
            Geometry old = picture.Clip;
            _can.DoWithUndo(() => picture.Clip = clip, () => picture.Clip = old);
        }
    }

    /// <summary>
    /// A scribble, then a tap: erase what the scribble crosses, of the kinds allowed.
    /// </summary>
    public class ScribbleTapCommand : TwoStrokeGesture
    {
        InqScene _can;
        bool _ink, _text, _pictures;
        public ScribbleTapCommand(InqScene can) : this(can, true, true, true) { }
        public ScribbleTapCommand(InqScene can, bool ink, bool text, bool pictures)
        {
            _can = can;
            _ink = ink;
            _text = text;
            _pictures = pictures;
        }
        public override bool Test1(Stroq s) { return ScribbleTester.IsScribble(s); }
        public override bool Test2(Stroq s, Stroq prev) { return TapTester.IsTap(s); }
        public override string Prompt { get { return "tap to erase"; } }
        public override void Fire(Stroq[] strokes)
        {
            Point[] path = strokes[0].Points;
            StylusShape tip = new EllipseStylusShape(4, 4);
            _can.RemoveWithUndo(_can.Stroqs.Where(st => _ink && st.BackingStroke.HitTest(path, tip)),
                _can.Elements.Where(e => (e is Image ? _pictures : _text) && path.Any(p => ((Rect)WPFUtil.GetBounds(e)).Contains(p))));
        }
    }

    /// <summary>
    /// A loop around ink (and, unless inkOnly, elements): select what is inside.
    /// </summary>
    public class LassoCommand : Gesture
    {
        InqScene _can;
        bool _inkOnly;
        List<Stroq> _strokes;
        List<FrameworkElement> _elements;
        public LassoCommand(InqScene can) : this(can, false) { }
        public LassoCommand(InqScene can, bool inkOnly)
        {
            _can = can;
            _inkOnly = inkOnly;
        }
        public override bool Test1(Stroq s)
        {
            if (!LoopTester.IsLoop(s))
                return false;
            Point[] loop = s.Points;
            Geometry lasso = Polygon(loop);
            _strokes = _can.Stroqs.Where(st => st.BackingStroke.HitTest(loop, 80)).ToList();
            _elements = _can.Elements.Where(e => !_inkOnly && lasso.FillContains(new RectangleGeometry(WPFUtil.GetBounds(e)))).ToList();
            return _strokes.Count + _elements.Count > 0;
        }
        public override void Fire(Stroq[] strokes) { _can.Select(_strokes, _elements); }
    }

    /// <summary>
    /// A wiggle: clear the selection.
    /// </summary>
    public class WiggleCommand : Gesture
    {
        InqScene _can;
        public WiggleCommand(InqScene can) { _can = can; }
        public override bool Test1(Stroq s) { return ScribbleTester.IsWiggle(s); }
        public override void Fire(Stroq[] strokes) { _can.Select(new Stroq[0], new FrameworkElement[0]); }
    }

    /// <summary>
    /// A circle: the ink circle is replaced by a fitted round one.
    /// </summary>
    public class CircleCommand : Gesture
    {
        InqScene _can;
        public CircleCommand(InqScene can) { _can = can; }
        public override bool Test1(Stroq s) { return LoopTester.IsCircle(s); }
        public override void Fire(Stroq[] strokes)
        {
            Point[] p = strokes[0].Points;
            Point centre = Shape.Centroid(p);
            double radius = p.Average(q => (q - centre).Length);
            IEnumerable<Point> round = Enumerable.Range(0, 65).Select(i => centre + radius * new Vector(Math.Cos(i * Math.PI / 32), Math.Sin(i * Math.PI / 32)));
            _can.AddWithUndo(new Stroq(round, _can.DefaultDrawingAttributes));
        }
    }

    /// <summary>
    /// With the right button, a tap: select the ink or element under it.
    /// </summary>
    public class TapSelectCommand : Gesture
    {
        InqScene _can;
        public TapSelectCommand(InqScene can) { _can = can; }
        public override bool Test1(Stroq s) { return TapTester.IsTap(s); }
        public override void Fire(Stroq[] strokes)
        {
            Point at = strokes[0].Points[0];
            _can.Select(_can.Stroqs.Where(st => st.BackingStroke.HitTest(at, 6)), _can.Elements.Where(e => ((Rect)WPFUtil.GetBounds(e)).Contains(at)));
        }
    }

    /// <summary>
    /// With the right button, any other stroke: select the ink it crosses.
    /// </summary>
    public class LineSelectCommand : Gesture
    {
        InqScene _can;
        public LineSelectCommand(InqScene can) { _can = can; }
        public override bool Test1(Stroq s) { return !TapTester.IsTap(s); }
        public override void Fire(Stroq[] strokes)
        {
            Point[] path = strokes[0].Points;
            _can.Select(_can.Stroqs.Where(st => st.BackingStroke.HitTest(path, new EllipseStylusShape(2, 2))), new FrameworkElement[0]);
        }
    }
}
