using System;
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
                envelope = NewOutline();
                SpeedEnvelopes.Add(atSpeed, envelope);
            }
            envelope.add(point);
        }

        /// <summary>
        /// The outline at a speed in Hz (turned into rpm through MotorNominalSpeedAt50Hz when
        /// useRPM): the stored one, or between two stored speeds one interpolated linearly in speed,
        /// side by side, point by point; null outside minSpeed..maxSpeed. Sides with different point
        /// counts are first resampled at the fractions of their length where either has a point.
        /// </summary>
        public override Envelope getSpeedEnvelope(double speed)
        {
            double at = useRPM ? speed * MotorNominalSpeedAt50Hz / (int)PowerFrequency.fiftyHz : speed;
            if (SpeedEnvelopes.Count == 0 || at < minSpeed || at > maxSpeed)
            {
                return null;
            }
            if (SpeedEnvelopes.TryGetValue(at, out Envelope stored))
            {
                return stored;
            }
            KeyValuePair<double, Envelope> lower = SpeedEnvelopes.Last(e => e.Key < at);
            KeyValuePair<double, Envelope> upper = SpeedEnvelopes.First(e => e.Key > at);
            double f = (at - lower.Key) / (upper.Key - lower.Key);
            Envelope envelope = NewOutline();
            int control = (int)Math.Round(at);
            foreach (EnvPoint point in Blend(lower.Value.envMin, upper.Value.envMin, f, control).Concat(Blend(lower.Value.envMax, upper.Value.envMax, f, control)))
            {
                envelope.add(point);
            }
            return envelope;
        }

        /// <summary>
        /// An empty outline with this envelope's header, slot, units and speed settings.
        /// </summary>
        private Envelope NewOutline()
        {
            return new Envelope(header, number)
            {
                units = units,
                isPressure = isPressure,
                MotorNominalSpeedAt50Hz = MotorNominalSpeedAt50Hz,
                useRPM = useRPM
            };
        }

        protected override bool HasOutline => SpeedEnvelopes.Values.Any(e => !isInvalid(e));

        private static IEnumerable<EnvPoint> Blend(List<EnvPoint> a, List<EnvPoint> b, double f, int control)
        {
            if (a.Count != b.Count)
            {
                List<double> fractionsA = Fractions(a);
                List<double> fractionsB = Fractions(b);
                List<double> at = fractionsA.Union(fractionsB).OrderBy(t => t).ToList();
                a = at.Select(t => PointAt(a, fractionsA, t)).ToList();
                b = at.Select(t => PointAt(b, fractionsB, t)).ToList();
            }
            return a.Select((p, i) => new EnvPoint(p.evap + f * (b[i].evap - p.evap), p.cond + f * (b[i].cond - p.cond), p.smooth, p.kind, p.sequence, control));
        }

        /// <summary>
        /// Each point's distance along the side from its first point, as a fraction of the side's length.
        /// </summary>
        private static List<double> Fractions(List<EnvPoint> side)
        {
            var run = new List<double> { 0.0 };
            for (int i = 1; i < side.Count; i++)
            {
                run.Add(run[i - 1] + Math.Sqrt(Math.Pow(side[i].evap - side[i - 1].evap, 2) + Math.Pow(side[i].cond - side[i - 1].cond, 2)));
            }
            double length = run[run.Count - 1];
            return run.Select(r => length > 0 ? r / length : 0.0).ToList();
        }

        /// <summary>
        /// The point at fraction t along the side, whose points lie at the fractions at.
        /// </summary>
        private static EnvPoint PointAt(List<EnvPoint> side, List<double> at, double t)
        {
            int i = Math.Max(at.FindLastIndex(x => x <= t), 0);
            if (i == side.Count - 1)
            {
                return side[i];
            }
            double g = (t - at[i]) / (at[i + 1] - at[i]);
            return new EnvPoint(side[i].evap + g * (side[i + 1].evap - side[i].evap), side[i].cond + g * (side[i + 1].cond - side[i].cond), side[i].smooth, side[i].kind, side[i].sequence, side[i].control);
        }
    }
}
