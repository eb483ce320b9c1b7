using System;
using System.Collections.Generic;
using System.Linq;

namespace BrireBex.SelectObjects
{
    /// <summary>
    /// An application envelope: one closed outline of points, added in order along it (either
    /// direction). The outline splits at its lowest and highest condensing points into envMin, the
    /// low-evaporating side, and envMax, the high-evaporating side.
    /// </summary>
    public class Envelope
    {
        private readonly List<EnvPoint> outline = new List<EnvPoint>();

        public Envelope(EnvelopeType header, int number)
        {
            this.header = header;
            this.number = number;
        }

        public EnvelopeType header { get; }

        /// <summary>
        /// The slot (0-5) of the performance record.
        /// </summary>
        public int number { get; }

        public MeasurementUnits units { get; set; }

        public bool isPressure { get; set; }

        public int MotorNominalSpeedAt50Hz { get; set; }

        public bool useRPM { get; set; }

        public List<EnvPoint> envMin { get; } = new List<EnvPoint>();

        public List<EnvPoint> envMax { get; } = new List<EnvPoint>();

        public virtual void add(EnvPoint point)
        {
            outline.Add(point);
            envMin.Clear();
            envMax.Clear();
            int n = outline.Count;
            int start = LowestEvapAt(outline.Min(p => p.cond));
            int end = LowestEvapAt(outline.Max(p => p.cond));
            // From the start point the low-evaporating side turns further towards higher condensing
            // and lower evaporating temperatures than the other side.
            int step = Angle(start, (start + 1) % n) >= Angle(start, (start + n - 1) % n) ? 1 : -1;
            int i = start;
            envMin.Add(outline[i]);
            while (i != end)
            {
                i = (i + step + n) % n;
                envMin.Add(outline[i]);
            }
            for (i = (end + step + n) % n; i != start; i = (i + step + n) % n)
            {
                envMax.Add(outline[i]);
            }
        }

        /// <summary>
        /// The envelope at a speed in Hz; a fixed-speed envelope is the same at every speed.
        /// </summary>
        public virtual Envelope getSpeedEnvelope(double speed) => this;

        /// <summary>
        /// An envelope with fewer than three points or with an empty side encloses no area.
        /// </summary>
        public static bool isInvalid(Envelope envelope) => envelope == null || !envelope.HasOutline;

        protected virtual bool HasOutline => envMin.Count > 0 && envMax.Count > 0 && envMin.Count + envMax.Count >= 3;

        private int LowestEvapAt(double cond)
        {
            int found = -1;
            for (int i = 0; i < outline.Count; i++)
            {
                if (outline[i].cond == cond && (found < 0 || outline[i].evap < outline[found].evap))
                {
                    found = i;
                }
            }
            return found;
        }

        private double Angle(int from, int to) => Math.Atan2(outline[to].cond - outline[from].cond, outline[to].evap - outline[from].evap);

        /// <summary>
        /// True for a point inside the outline or on it: its evap lies between the envMin side and
        /// the rest of the outline at its cond.
        /// </summary>
        internal bool contains(double evap, double cond)
        {
            if (isInvalid(this))
            {
                return false;
            }
            var right = new List<EnvPoint> { envMin[envMin.Count - 1] };
            right.AddRange(envMax);
            right.Add(envMin[0]);
            return evap >= SideAt(envMin, cond, Math.Min) - 1e-9 && evap <= SideAt(right, cond, Math.Max) + 1e-9;
        }

        /// <summary>
        /// The evap of a side at cond, the lowest or highest (pick) where the side meets it more than once; NaN where it does not.
        /// </summary>
        private static double SideAt(List<EnvPoint> side, double cond, Func<double, double, double> pick)
        {
            double evap = double.NaN;
            for (int i = 0; i + 1 < side.Count; i++)
            {
                EnvPoint a = side[i];
                EnvPoint b = side[i + 1];
                if (cond < Math.Min(a.cond, b.cond) - 1e-9 || cond > Math.Max(a.cond, b.cond) + 1e-9)
                {
                    continue;
                }
                double at = a.cond == b.cond ? pick(a.evap, b.evap) : a.evap + (b.evap - a.evap) * (cond - a.cond) / (b.cond - a.cond);
                evap = double.IsNaN(evap) ? at : pick(evap, at);
            }
            return evap;
        }
    }
}
