using System.Windows.Controls;

namespace aldeTec.GestureBarLib
{
    /// <summary>
    /// A button of a gesture bar, such as the Home tab's tools.
    /// </summary>
    public class GestureButton : Button
    {
    }
}
