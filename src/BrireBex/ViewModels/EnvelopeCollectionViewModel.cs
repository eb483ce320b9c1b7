/*
 * Holds everything needed to draw an operating envelope chart: axes, limits, reference lines and
 * three groups of envelopes, each drawn in its own style.
 */
using System.Collections.Generic;

namespace BrireBex.ViewModels
{
    class EnvelopeCollectionViewModel : ViewModelBase
    {
        #region Properties

        public double Evap { get; set; }

        public double Cond { get; set; }

        public double EvapMax { get; set; }

        public double EvapMin { get; set; }

        public double CondMax { get; set; }

        public double CondMin { get; set; }

        public bool CondIsBar { get; set; }

        public bool CondIsAmb { get; set; }

        /// <summary>
        /// A secondary Y axis is shown only when the array is both assigned and non-empty, so null
        /// and empty are treated alike.
        /// </summary>
        public bool ShowSecondaryAxis => this.SecondaryYAxis != null && this.SecondaryYAxis.Length > 0;

        public int[] XAxis { get; set; }

        public int[] YAxis { get; set; }

        public double[] SecondaryYAxis { get; set; }

        /// <summary>
        /// XAxis and YAxis have no default value, so they must be assigned before these bounds are
        /// read. An empty array gives 0. For example, an XAxis of {-40, -20, 0, 10} gives an XStart
        /// of -40 and an XEnd of 10.
        /// </summary>
        public int XStart => (this.XAxis.Length != 0) ? this.XAxis[0] : 0;

        public int XEnd => (this.XAxis.Length != 0) ? this.XAxis[this.XAxis.Length - 1] : 0;

        public int YStart => (this.YAxis.Length != 0) ? this.YAxis[0] : 0;

        public int YEnd => (this.YAxis.Length != 0) ? this.YAxis[this.YAxis.Length - 1] : 0;

        /// <summary>
        /// Each reference line has a has-flag and a value. The value is meaningful only while its
        /// flag is true.
        /// </summary>
        public bool HasMaxPressureLine { get; set; }

        public double MaxPressureLineValue { get; set; }

        public bool HasMaxPowerLine { get; set; }

        public double MaxPowerLineValue { get; set; }

        public List<EnvelopeViewModel> HatchedEnvelopes { get; set; }

        public List<EnvelopeViewModel> DashedEnvelopes { get; set; }

        public List<EnvelopeViewModel> Envelopes { get; set; }

        public bool ConditionsInsideEnvelope { get; set; }

        public string DecimalSeparator { get; set; }
        #endregion

        public EnvelopeCollectionViewModel()
        {
            // All three envelope lists start empty, so callers can add envelopes without checking
            // for null.
            DashedEnvelopes = new List<EnvelopeViewModel>();
            this.Envelopes = new List<EnvelopeViewModel>();
            this.HatchedEnvelopes = new List<EnvelopeViewModel>();
        }
    }
}
