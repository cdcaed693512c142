using System.Windows;
using System.Windows.Controls;
using aldeTec.Geom;
using aldeTec.Inq;
using aldeTec.Geom.Polygons;
using aldeTec.GestureBarLib;
using System.Windows.Ink;
using aldeTec.UnicodeNs;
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
    }
}
