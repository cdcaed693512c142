using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows;
using aldeTec.AppLib;

namespace AnApp
{
    /// <summary>
    /// The main window: the Home tab above a page. A page file given on the command line, as the
    /// Save button writes it, is opened again.
    /// </summary>
    public partial class Window1 : Window
    {
        readonly IDrawingCanvasFactory _pages = new APageFactory();

        public Window1()
        {
            InitializeComponent();
            string[] args = Environment.GetCommandLineArgs();
            if (args.Length > 1)
                using (FileStream file = File.OpenRead(args[1]))
                    ShowPage((APage)new BinaryFormatter().Deserialize(file));
            else
                ShowPage(new APage());
        }

        /// <summary>
        /// Puts the page under the tab; the window's title follows the page's name.
        /// </summary>
        void ShowPage(APage page)
        {
            PageHolder.Child = page;
            HomeTab.Page = page;
            Title = page.PageName;
            page.NameChangedEvent += delegate { Title = page.PageName; };
        }

        void NewPage_Click(object sender, RoutedEventArgs e)
        {
            ShowPage((APage)_pages.CreateDrawingCanvas());
        }
    }
}
