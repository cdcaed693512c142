using System.Windows;

namespace aldeTec.AppLib
{
    /// <summary>
    /// Makes the drawing canvases, such as new pages, that a program opens.
    /// </summary>
    public interface IDrawingCanvasFactory
    {
        FrameworkElement CreateDrawingCanvas();
    }
}
