/*
 * Starts the WPF application: Main creates the App, sets Window1.xaml as the startup window and
 * runs it.
 */
namespace AnApp {
    using System;
    using System.Windows;
    
    
    /// <summary>
    /// App
    /// </summary>
    public partial class App : System.Windows.Application {
        
        /// <summary>
        /// InitializeComponent
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public void InitializeComponent() {
            this.StartupUri = new System.Uri("Window1.xaml", System.UriKind.Relative);
        }
        
        /// <summary>
        /// Entry point for this application/program.
        /// </summary>
        [System.STAThreadAttribute()]
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public static void Main() {
            App app = new App();
            // Must come before Run so that StartupUri is already set when the application starts.
            app.InitializeComponent();
            app.Run();
        }
    }
}
