using System.Collections.Generic;

namespace BrireBex.SelectObjects
{
    /// <summary>
    /// One crate5.DWM record. The coefficient arrays hold 10 polynomial terms each, in the order
    /// 1, te, tc, te², te·tc, tc², te³, te²·tc, te·tc², tc³.
    /// </summary>
    public class PerformanceData
    {
        public int index { get; set; }

        /// <summary>
        /// Displacement in m³/h.
        /// </summary>
        public double disp { get; set; }

        public double disp_total { get; set; }

        public double maxpower { get; set; }

        public double maxDisTemp { get; set; }

        public double minps { get; set; }

        public double maxpr { get; set; }

        public double minpdiff { get; set; }

        public double minpd { get; set; }

        public double maxpd { get; set; }

        public CompressorType comp_typ { get; set; }

        public CompressorSubType comp_sub_typ { get; set; }

        public double rotind { get; set; }

        public int valid_data { get; set; }

        public double[] coeffCap { get; } = new double[10];

        public double[] coeffPel { get; } = new double[10];

        public double[] coeffI { get; } = new double[10];

        public double[] coeffMf { get; } = new double[10];

        public double[] coeffK_VE2 { get; } = new double[10];

        public double[] coeffK_IE { get; } = new double[10];

        public int[] coeffStatus { get; } = new int[6];

        /// <summary>
        /// 0 for fixed speed; above 0 the envelopes are variable-speed ones at this speed.
        /// </summary>
        public int speed { get; set; }

        public int tempType { get; set; }

        public double gasTemp { get; set; }

        public double subcooling { get; set; }

        public int frequence { get; set; }

        public int status { get; set; }

        public int[] envHeaderIndexes { get; set; } = new int[6];

        /// <summary>
        /// The units of each slot's envelope, read before the envelopes are built.
        /// </summary>
        public MeasurementUnits[] envUnits { get; } = new MeasurementUnits[6];

        public List<Envelope> envelopeList { get; } = new List<Envelope>();

        public double gFactor { get; set; }

        public double spare1 { get; set; }

        public double MinimumSuperheat { get; set; }

        public double gFactor2 { get; set; }

        public double MinimumSuperheatRiskZone { get; set; }

        public Envelope MaximumSuperheatEnvelope { get; set; }

        public Envelope maxPowLine { get; set; }

        public Envelope ControlledDischargeEnvelope { get; set; }

        public Envelope WorkingLimitEnvelope { get; set; }

        public CapacityControlObject CapControlData { get; set; }
    }
}
