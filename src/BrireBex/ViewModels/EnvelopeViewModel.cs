/*
 * Describes one envelope outline: three colours, its lower and upper point lists, its drawing
 * style flags and the envelope it belongs to.
 */
using System.Collections.Generic;
using System.Drawing;

namespace BrireBex.ViewModels
{
    class EnvelopeViewModel : ViewModelBase
    {
        #region Properties

        public Color MainColour { get; set; }

        public Color ColourForTopAndBottomLines { get; set; }

        public Color EvapColour { get; set; }

        public List<PointF> EnvMin { get; set; }

        public List<PointF> EnvMax { get; set; }

        public bool DrawDashed { get; set; }

        public bool FillHatched { get; set; }

        public bool IgnoreEnvMax { get; set; }

        public int EnvelopeIndex { get; set; }

        #endregion

        public EnvelopeViewModel()
        {
            this.MainColour = Color.LightGray;
            this.ColourForTopAndBottomLines = Color.LightGray;
            this.EvapColour = Color.LightGray;
            this.EnvMin = new List<PointF>();
            this.EnvMax = new List<PointF>();
            // The colours start as light grey and the point lists start empty. EnvelopeIndex is -1
            // until it is assigned.
            this.EnvelopeIndex = -1;
        }

        /// <summary>
        /// True only when there are no EnvMax points and exactly three EnvMin points. Any other
        /// count, such as three minimum points plus one maximum point, gives false.
        /// </summary>
        public bool IsFormingTriangle()
        {
            return this.EnvMax.Count == 0 && this.EnvMin.Count == 3;
        }
    }
}
