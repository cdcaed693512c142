/*
 * Defines an inking page that turns handwriting in a dashed box in its top-left corner into the
 * page name, and keeps that name through serialization. Its init override adds a Flip button to
 * the selection toolbar, draws the name box, subscribes to stroke add and remove events and
 * installs a command set. That command set's gestures change with the math and curve editors.
 * Those editors are toggled by flick commands or by ActivateEditor, and each toggle rebuilds the
 * gesture list. HidePageNameArea undoes the name-box setup, and the factory does this for every
 * page it creates.
 */
using System;
using System.Collections.Generic;
using System.Collections;    // For ArrayList etc 
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

using aldeTec.Geom;
using aldeTec.WPFHelp;
using aldeTec.AppLib;
using aldeTec.Inq;
using aldeTec.GestureBarLib;

using System.Windows.Documents;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using System.Windows.Ink;

using System.Runtime.Serialization;

namespace AnApp
{
  [Serializable]
  public class APage : InqScene, ISerializable
  {
    /// <summary>
    /// Marked NonSerialized yet still saved, because GetObjectData writes it under the key "Name"
    /// and the deserializing constructor reads it back. Pages built with the parameterless
    /// constructor keep "&lt;untitled&gt;".
    /// </summary>
    [NonSerialized]
    string _name = "<untitled>";

    //method that will be invoked to serialize this Page
    void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
    {
      // The base scene adds its own data first, and the name is then added under the key the
      // deserializing constructor expects.
      getObjectData(info, context);
      info.AddValue("Name", _name);
    }
    //constructor that takes SerializationInfo and StreamingContext for deserialize
    public APage(SerializationInfo info, StreamingContext context)
      : base(info,context)
    {
      // Assigns the field directly rather than through PageName, so NameChangedEvent is not raised
      // while deserializing.
      _name = (string)info.GetValue("Name", typeof(string));
    }
    public APage()
    {
    }

    /// <summary>
    /// Dashed rectangle marking where the name is written; it is created in init, and its bounds
    /// decide which strokes count as the name.
    /// </summary>
    [NonSerialized]
    Rectangle _pageName;
    public string PageName
    {
      get { return _name; }
      set
      {
        _name = value;
        // Raised on every assignment, even when the value is unchanged, and always with null event
        // arguments.
        if (NameChangedEvent != null) NameChangedEvent(this, null);
      }
    }
    public event EventHandler NameChangedEvent;

    /// <summary>
    /// Rebuilt on each access from every stroke whose bounds intersect the name box; a word written
    /// half inside the box still counts.
    /// </summary>
    private List<Stroq> pageNameStroqs 
    {
      get 
      {
        List<Stroq> l = new List<Stroq>();
        foreach (Stroq s in Stroqs)
          if (s.GetBounds().IntersectsWith(WPFUtil.GetBounds(_pageName)))
            l.Add(s);
        return l;
      } 
    }
    /// <summary>
    /// Handles both added and removed strokes and ignores any stroke outside the name box.
    /// Recognition reruns over all strokes in the box, not just the changed one, so the name
    /// reflects the whole box.
    /// </summary>
    void stroqChangedEvent(Stroq s)
    {
      if(s.GetBounds().IntersectsWith(WPFUtil.GetBounds(_pageName)))
      {
        InkAnalyzer ana = new InkAnalyzer();
        foreach (Stroq st in pageNameStroqs) ana.AddStroke(st.BackingStroke);
        AnalysisStatus stat = ana.Analyze();
        string mystr = ana.GetRecognizedString();
        // The previous name is kept when analysis fails or returns "Other", so an unreadable mark
        // does not overwrite it.
        if (stat.Successful && mystr != "Other") PageName = mystr;
        return;
      }
    }
    /// <summary>
    /// After this, stroke changes no longer rename the page. Removing newly created delegates still
    /// detaches the ones init added, because C# delegates compare equal by method and target.
    /// </summary>
    public void HidePageNameArea()
    {
      Children.Remove(_pageName);
      this.StroqAddedEvent -= new StroqHandler(stroqChangedEvent);
      this.StroqRemovedEvent -= new StroqHandler(stroqChangedEvent);
    }

    /// <summary>
    /// Base initialization runs before Feedback, Children or Commands are used below.
    /// </summary>
    protected override void init()
    {
      base.init();

      // The Flip button is added only when the command panel is a SelectionToolbar; otherwise the
      // page has no flip control.
      SelectionToolbar cmdPanel = Feedback.Floatie.CommandPanel as SelectionToolbar;
      if (cmdPanel != null)
      {
        Button flip = new Button();
        flip.Content = "Flip";
        flip.Click += new RoutedEventHandler(this.flip_Click);
        cmdPanel.ToolBar.Items.Add(flip);
      }

      // Installs this page's own command set, whose gestures depend on the editors' state.
      Commands = new ACommandSet(this);
      _pageName = new Rectangle();
      // Rounded 140 by 40 box, moved 15 units right and 15 down from the page origin by its render
      // transform.
      _pageName.RadiusX = _pageName.RadiusY = 10;
      _pageName.Width = 140;
      _pageName.Height = 40;
      _pageName.RenderTransform =
          new MatrixTransform(Mat.Translate(new Pt(15, 15)));

      _pageName.Stroke = Brushes.Gray;
      _pageName.StrokeDashArray = new DoubleCollection(new double[] { 2.0, 2.0 });
      // Not hit-testable, so input over the box reaches the page and strokes can be written inside
      // it.
      _pageName.IsHitTestVisible = false;
      Children.Add(_pageName);
      // Both events use the same handler, so erasing part of the name also triggers recognition
      // again.
      this.StroqAddedEvent += new StroqHandler(stroqChangedEvent);
      this.StroqRemovedEvent += new StroqHandler(stroqChangedEvent);

      #region Flooding Test
      // Flood-fill test on a fixed image file that runs only for one particular Windows user name;
      // all other users skip this block.
      if (Environment.UserName == "BelleVia")
      {
        BitmapImage im = new BitmapImage();
        im.BeginInit();
        im.UriSource = new Uri(@"C:\Documents and Settings\All Users\Documents\My Pictures\Sample Pictures\pikachu2.gif");
        im.EndInit();
        //need the conversion, or else pixels could be in a different format (e.g. CYMK)
        FormatConvertedBitmap f2 = new FormatConvertedBitmap();
        // Converting to Bgr32 makes every pixel 4 bytes, which the buffer size and the stride of
        // width*4 below rely on.
        f2.BeginInit();
        f2.Source = im; //change image format to Bgr32 (32 bits per pixel)
        f2.DestinationFormat = PixelFormats.Bgr32;
        f2.EndInit();
        byte[] rawPixels = new byte[f2.PixelHeight * f2.PixelWidth * 4];
        f2.CopyPixels(rawPixels, f2.PixelWidth * 4, 0);

        //This is the class that contains flooding alg.
        MagicWand mw = new MagicWand(f2);
        // Fills from pixel (100,100) by hue similarity, so the image must be at least 101 pixels
        // wide and high.
        mw.select(100, 100);

        // x and y track the pixel whose alpha byte index i points at: i starts at 3 and steps 4
        // bytes. With width 3, i = 3, 7, 11 give x = 0, 1, 2, and at i = 15 x reaches 3 and wraps
        // to x = 0, y = 1.
        int x = 0, y = 0;
        //change pixels that are flood-filled to red
        for (int i = 3; i < rawPixels.Length; i += 4, x++)
        {
          if (x == f2.PixelWidth)
          {
            y++;
            x = 0;
          }
          if (mw.isSelected(x, y))
          {
            // Selected pixels become opaque red; bytes i-3 through i are B, G, R, A in Bgr32
            // order.
            rawPixels[i] = 255;   //alpha
            rawPixels[i - 3] = 0; //blue
            rawPixels[i - 2] = 0; //green
            rawPixels[i - 1] = 255; //red
          }          
        }
        //load rawPixels into a bitmap, and wrap a controller around it
        WriteableBitmap b2 = new WriteableBitmap(f2.PixelWidth, f2.PixelHeight, 96, 96, f2.Format, null);
        Int32Rect rect = new Int32Rect(0, 0, f2.PixelWidth, f2.PixelHeight);
        // For Bgr32 this gives (w*32+7)/8 = 4w bytes, the same row size that CopyPixels used.
        int stride = (f2.PixelWidth * f2.Format.BitsPerPixel + 7) / 8;
        b2.WritePixels(rect, rawPixels, stride, 0);
        Image m_img = new Image();
        // Only the width is set, so the image height follows from the bitmap's aspect ratio.
        m_img.Width = f2.PixelWidth;
        m_img.Source = b2;
        // Added without an undo entry, so undo does not remove it.
        AddNoUndo(m_img);
      }
      #endregion
    }

    /// <summary>
    /// A scale of (1,-1) negates y about the center of each item's own bounds, so every item is
    /// mirrored top to bottom in place. Example: a stroke spanning y 10 to 30 has center 20, so a
    /// point at y 12 moves to y 28.
    /// </summary>
    void flip_Click(object sender, RoutedEventArgs e)
    {
      //meaning of flipping (refer to cmdset.cs ag.Flip):
      //flip about y-axis by first point of selection
      foreach (Stroq s in Selection.Strokes)
        s.XformBy(Mat.Scale(new Vec(1, -1), s.GetBounds().Center));
      foreach (FrameworkElement f in Selection.Elements)
      {
          // Composes the flip with the element's existing render transform rather than replacing
          // it, so earlier moves and scales are kept.
          f.RenderTransform = 
              new MatrixTransform((Mat)f.RenderTransform.Value *
                  Mat.Scale(new Vec(1, -1), WPFUtil.GetBounds(f).Center));
      }
    }
    /// <summary>
    /// Command set whose gesture list depends on which editor is on: math mode, curve mode, or the
    /// default full set.
    /// </summary>
    public class ACommandSet : CommandSet
    {
      public class CurveCommand : FlickCommand
      {
        private ACommandSet _cmds;
        public CurveCommand(ACommandSet cmds, string chars)
          : base(chars)
        {
          _cmds = cmds;
        }
        public override void Fire(Stroq[] strokes)
        {
          _cmds.CurveEditor.Enabled = !_cmds.CurveEditor.Enabled;
          // The gesture list is rebuilt because the available gestures depend on the editor state
          // that was just changed.
          _cmds.InitGestures();
        }
      }

      public class MathCommand : FlickCommand
      { //just copied this, wasn't sure which chars would be appropriate
        private ACommandSet _cmds;
        public MathCommand(ACommandSet cmds, string chars)
          : base(chars)
        {
          _cmds = cmds;
        }
        public override void Fire(Stroq[] strokes)
        {
          // Same toggle-then-rebuild pattern as CurveCommand, but for the math editor.
          _cmds.MathEditor.Enabled = !_cmds.MathEditor.Enabled;
          _cmds.InitGestures();
        }
      }

      /// <summary>
      /// Two-stroke gesture made of a flick followed by a tap; firing it keeps the flick as
      /// ordinary ink instead of running a flick command.
      /// </summary>
      public class FlickAbortCommand : TwoStrokeGesture
      {
        InqScene _can;
        public FlickAbortCommand(InqScene can)
        {
          _can = can;
        }
        public override bool Test1(Stroq s)
        {
          return FlickTester.IsFlick(s);
        }
        public override bool Test2(Stroq s, Stroq prev)
        {
          return TapTester.IsTap(s);
        }
        public override string Prompt
        {
          get
          {
            return "";
          }
        }
        public override void Fire(Stroq[] strokes)
        {
          // Gives the flick the scene's default ink color, then adds it with undo as a normal
          // stroke. Only strokes[0], the flick, is added.
          strokes[0].BackingStroke.DrawingAttributes.Color = _can.DefaultDrawingAttributes.Color;
          _can.AddWithUndo(strokes[0]);
        }
      }
      /// <summary>
      /// Answers false for every stroke; the constructor attaches it to NonGestureEvent.
      /// </summary>
      private bool notAGestureHandler(object sender, Stroq s) { return false; }
      /// <summary>
      /// The math editor is checked first, so if both editors are enabled only the math set is
      /// installed. That set has no MathCommand, so the mM flick cannot switch math mode off. The
      /// curve set keeps the cC flick so curve editing can be turned off again.
      /// </summary>
      protected override void InitGestures()
      {
        base.InitGestures();
        if(MathEditor.Enabled)
        {
          _gest.Add(new UndoCommand(_can));
          _gest.Add(new ScribbleTapCommand(_can,true,true,false));
          _gest.Add(new LassoCommand(_can,true));
        }
        else if(CurveEditor.Enabled)
        {
          _gest.Add(new CurveCommand(this, "cC"));
          _gest.Add(new FlickAbortCommand(_can));
          _gest.Add(new CircleCommand(_can));
          _gest.Add(new ScribbleTapCommand(_can,true,false,true));
          _gest.Add(new UndoCommand(_can));
        }
        else
        {
          _gest.Add(new MathCommand(this, "mM"));
          _gest.Add(new ZoomInCommand(_can));
          _gest.Add(new ZoomOutCommand(_can));
          _gest.Add(new MathCropCommand(_can));
          _gest.Add(new ImageCropCommand(_can));
          _gest.Add(new UndoCommand(_can));
          _gest.Add(new PasteCommand(_can, "Pp"));
          _gest.Add(new SnapshotCommand(_can, "Ss"));
          _gest.Add(new PictureCommand(_can, "Oo0"));
          _gest.Add(new CurveCommand(this, "cC"));
          _gest.Add(new FlickAbortCommand(_can));
          _gest.Add(new TextCommand(_can));
          _gest.Add(new ScribbleTapCommand(_can));
          _gest.Add(new LassoCommand(_can));
          _gest.Add(new WiggleCommand(_can));
          _gest.Add(new DollarCommand(_can, new string[] {"0","2","3","4","5","6","8","9"}));
        }
      }
      /// <summary>
      /// Adds tap selection and line selection after the base right-button gestures.
      /// </summary>
      protected override void InitRightGestures()
      {
        base.InitRightGestures();
        _right.Add(new TapSelectCommand(_can));
        _right.Add(new LineSelectCommand(_can));
      }

      //we have a special case for these editors; abstracting to Editors creation 
      //might undermine and confuse purpose of Editors. 
      //In other words, make sure that calling InitEditors leaves scene with all editors OFF.
      //or, if you do turn editors on in InitEditors, make sure all generic editors are off 
      //(e.g., MathEditor and CurveEditor are implicitly on)
      protected override List<CommandEditor> InitEditors()
      {
        // The list from the base call is not used; the returned list holds only the two editors
        // created here. Both are also stored in properties that InitGestures reads.
        base.InitEditors();
        MathEditor = new MathEditor(_can);
        CurveEditor = new CurveEditing(_can);
        return new List<CommandEditor>(new CommandEditor[] { MathEditor, CurveEditor });
      }
      public ACommandSet(InqScene scene)
        : base(scene)
      {
        NonGestureEvent += notAGestureHandler;
      }
      /// <summary>
      /// Turns every other editor off, then toggles the given one, so no other editor is left on.
      /// Calling it twice with the same editor ends with all editors off. The gestures are rebuilt
      /// afterwards.
      /// </summary>
      public void ActivateEditor(CommandEditor editor)
      {
          foreach (CommandEditor e in _editors) 
              if(e!=editor)e.Enabled = false;
          editor.Enabled = !editor.Enabled;
          InitGestures();
      }
      private MathEditor _MathEditor;
      public MathEditor MathEditor //exposed to TestPage so I can set the MathMaster and toggle MathEditor.Enabled
      {
          get { return _MathEditor; }
          set { _MathEditor = value; }
      }
      private CurveEditing _CurveEditor;
      public CurveEditing CurveEditor
      {
          get { return _CurveEditor; }
          set { _CurveEditor = value; }
      }
    }
  }
  // Implementing a buttoned page to allow new pages to be created by pressing buttons
  class APageFactory : IDrawingCanvasFactory
  {
      /// <summary>
      /// Each page comes back with its name box hidden, so handwriting in that corner never renames
      /// factory-made pages.
      /// </summary>
      public FrameworkElement CreateDrawingCanvas()
      {
          APage page = new APage();
          page.HidePageNameArea();
          return page;
      }
  }
}
