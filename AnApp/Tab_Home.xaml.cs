using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows;
using System.Windows.Controls;
using aldeTec.Geom;
using aldeTec.Inq;
using aldeTec.GestureBarLib;
using System.Windows.Ink;
using aldeTec.AppLib;
using Microsoft.Win32;
using System.Windows.Threading;
using aldeTec.WPFHelp;
 
namespace AnApp
{
    /// <summary>
    /// Interaction logic for Tab_Home.xaml
    /// </summary>
    public partial class Tab_Home : UserControl
    {
        /// <summary>
        /// Builds the named buttons declared in the XAML; the generated fields such as EraseButton
        /// stay null until InitializeComponent has run.
        /// </summary>
        public Tab_Home()  {
            InitializeComponent();
        }

        /// <summary>
        /// The page that the buttons work on; the window sets it.
        /// </summary>
        public APage Page { get; set; }

        void Erase_Click(object sender, RoutedEventArgs e) {
            Page.RemoveWithUndo(Page.Selection.Strokes, Page.Selection.Elements);
        }
        void Select_Click(object sender, RoutedEventArgs e) {
            Page.Select(Page.Stroqs, new FrameworkElement[0]);
        }
        void Undo_Click(object sender, RoutedEventArgs e) {
            Page.Undo();
        }
        void ZoomIn_Click(object sender, RoutedEventArgs e) {
            Page.Zoom(2, new Pt(Page.ActualWidth / 2, Page.ActualHeight / 2));
        }
        void Math_Click(object sender, RoutedEventArgs e) {
            APage.ACommandSet cmds = (APage.ACommandSet)Page.Commands;
            cmds.ActivateEditor(cmds.MathEditor);
        }
        void Curve_Click(object sender, RoutedEventArgs e) {
            APage.ACommandSet cmds = (APage.ACommandSet)Page.Commands;
            cmds.ActivateEditor(cmds.CurveEditor);
        }
        /// <summary>
        /// Writes the page through its ISerializable members; the window opens such a file when it
        /// is given on the command line.
        /// </summary>
        void Save_Click(object sender, RoutedEventArgs e) {
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.Filter = "Pages|*.page";
            if (dialog.ShowDialog() == true)
                using (FileStream file = File.Create(dialog.FileName))
                    new BinaryFormatter().Serialize(file, Page);
        }
        void Exit_Click(object sender, RoutedEventArgs e) {
            Window.GetWindow(this).Close();
        }
    }
}
