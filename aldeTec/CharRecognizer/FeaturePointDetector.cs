using System.Collections.Generic;
using Microsoft.Ink;

namespace aldeTec.CharRecognizer
{
    /// <summary>
    /// Keeps the recognition of each classified stroke, so that the parse that follows a
    /// reclassification reads the new recognition for those strokes.
    /// </summary>
    public class FeaturePointDetector
    {
        readonly Dictionary<Stroke, Recognition> _recognitions = new Dictionary<Stroke, Recognition>();

        /// <summary>
        /// Records the recognition for the stroke and for every stroke it holds.
        /// </summary>
        public void FullClassify(Stroke stroke, Recognition rec)
        {
            _recognitions[stroke] = rec;
            foreach (Stroke s in rec.strokes)
                _recognitions[s] = rec;
        }

        /// <summary>
        /// The recognition recorded for the stroke, or null when it has none.
        /// </summary>
        public Recognition Classification(Stroke stroke)
        {
            Recognition rec;
            return _recognitions.TryGetValue(stroke, out rec) ? rec : null;
        }
    }
}
