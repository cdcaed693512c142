/*
 * Declares two plain colour value types: one holds three double components, the other four byte
 * components; neither has methods or checks.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Media3D;
using aldeTec.Inq;
using aldeTec.Geom;
using aldeTec.GestureBarLib;
using aldeTec.AppLib;
using System.Windows.Threading;
using aldeTec.WPFHelp;
using System.Xml.Serialization;
using aldeTec.MathExpr;

namespace AnApp {
    public struct hsvColor {
        public double h;        // angle in degrees
        public double s;        // percent
        public double v;        // percent
    }

    /// <summary>
    /// Each field is a byte, so it only holds 0 to 255, and a wider number needs a cast to be
    /// stored.
    /// </summary>
    public struct rgbColor {
        public byte r;
        public byte g;
        public byte b;
        public byte a;
    }
   
}
