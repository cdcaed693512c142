// Stand-in for Windows handwriting analysis (InkAnalyzer), which runs only on Windows and is larger
// than all its callers: it takes the strokes and reads nothing from them, answering "Other", the
// answer its callers treat as no result.
namespace System.Windows.Ink
{
    public class InkAnalyzer
    {
        readonly StrokeCollection _strokes = new StrokeCollection();

        public void AddStroke(Stroke stroke) { _strokes.Add(stroke); }

        public AnalysisStatus Analyze() { return new AnalysisStatus(); }

        public string GetRecognizedString() { return "Other"; }
    }

    public class AnalysisStatus
    {
        public bool Successful { get { return true; } }
    }
}
