using System.Collections.Generic;
using System.Linq;

namespace BrireBex.SelectObjects
{
    /// <summary>
    /// The envelope of a variable-speed compressor: one outline per speed. A point whose control is
    /// above 0 belongs to the outline at that speed, any other point to the outline at the record's
    /// speed. Speeds are in rpm when useRPM is set, otherwise in Hz.
    /// </summary>
    public class VariableEnvelope : Envelope
    {
        public VariableEnvelope(EnvelopeType header, int number, int speed, bool isCapacityControlOn)
            : base(header, number)
        {
            this.speed = speed;
            useRPM = isCapacityControlOn;
        }

        public int speed { get; }

        public SortedDictionary<double, Envelope> SpeedEnvelopes { get; } = new SortedDictionary<double, Envelope>();

        public double maxSpeed => SpeedEnvelopes.Count > 0 ? SpeedEnvelopes.Keys.Last() : speed;

        public double minSpeed => SpeedEnvelopes.Count > 0 ? SpeedEnvelopes.Keys.First() : speed;

        public override void add(EnvPoint point)
        {
            double atSpeed = point.control > 0 ? point.control : speed;
            if (!SpeedEnvelopes.TryGetValue(atSpeed, out Envelope envelope))
            {
                envelope = new Envelope(header, number)
                {
                    units = units,
                    isPressure = isPressure,
                    MotorNominalSpeedAt50Hz = MotorNominalSpeedAt50Hz,
                    useRPM = useRPM
                };
                SpeedEnvelopes.Add(atSpeed, envelope);
            }
            envelope.add(point);
        }

        protected override bool HasOutline => SpeedEnvelopes.Values.Any(e => !isInvalid(e));
    }
}
