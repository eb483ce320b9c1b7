using System.Text;
using SelectConfiguration;

namespace BrireBex.SelectObjects
{
    /// <summary>
    /// A catalogue refrigerant. Its properties come from the refrigerant-property library
    /// (SelectConfiguration.Aserep) in SI: temperatures °C, pressures bar absolute, enthalpy kJ/kg,
    /// specific volume m³/kg.
    /// </summary>
    public class Refrigerant
    {
        public Refrigerant(string name, double version, int index, char glide, int sortOrder)
        {
            this.name = name;
            this.version = version;
            this.index = index;
            // The header's classification char is the glide kind: 'N' no glide, 'D' glide rated at
            // dew point ('G' arrives here as 'D').
            this.glide = glide;
            SortOrder = sortOrder;
        }

        public string name { get; }

        public double version { get; }

        public int index { get; }

        public string classification { get; set; }

        public int GWP { get; set; }

        public bool DataAvailable { get; set; }

        public int SortOrder { get; }

        public char glide { get; }

        public bool useDewForGlide => glide == 'D';

        public bool isCO2 => name == "R744";

        public bool IsCO2 => isCO2;

        public override string ToString() => name;

        /// <summary>
        /// Points the property library at the folder holding the refrigerant files.
        /// </summary>
        internal static void initialise(string path)
        {
            Aserep.ILK_Set_Fluids(path);
        }

        public string LibVersionNumber
        {
            get
            {
                StringBuilder version = new StringBuilder(256);
                Aserep.library_version(version);
                return version.ToString();
            }
        }

        /// <summary>Critical temperature of CO2; double.NaN (every comparison false) for other fluids.</summary>
        public double CritTemp => isCO2 ? CriticalPoint.t : double.NaN;

        /// <summary>Critical pressure of CO2; double.NaN (every comparison false) for other fluids.</summary>
        public double critPress => isCO2 ? CriticalPoint.p : double.NaN;

        public double CritPress => critPress;

        /// <summary>Dew pressure at temperature t.</summary>
        public double p_t_D(double t)
        {
            double p = 0;
            Aserep.ILK_p_D(name, t, ref p);
            return p;
        }

        /// <summary>Bubble pressure at temperature t.</summary>
        public double p_t_B(double t)
        {
            double p = 0;
            Aserep.ILK_p_B(name, t, ref p);
            return p;
        }

        /// <summary>Dew temperature at pressure p.</summary>
        public double t_p_D(double p)
        {
            double t = 0;
            Aserep.ILK_t_D(name, p, ref t);
            return t;
        }

        /// <summary>Bubble (saturation liquid) temperature at pressure p.</summary>
        public double p1_t_B(double p)
        {
            double t = 0;
            Aserep.ILK_t_B(name, p, ref t);
            return t;
        }

        /// <summary>Enthalpy of liquid at temperature t.</summary>
        public double h_L(double t)
        {
            double h = 0;
            Aserep.ILK_h_L(name, t, ref h);
            return h;
        }

        /// <summary>Enthalpy of vapour (or gas) at temperature t and pressure p.</summary>
        public double h_V(double t, double p)
        {
            double h = 0;
            Aserep.ILK_h_V(name, t, p, ref h);
            return h;
        }

        /// <summary>Specific volume of vapour (or gas) at temperature t and pressure p.</summary>
        public double v_V(double t, double p)
        {
            double v = 0;
            Aserep.ILK_V_V(name, t, p, ref v);
            return v;
        }

        /// <summary>Temperature of vapour (or gas) with enthalpy h at pressure p.</summary>
        public double t_hp(double h, double p)
        {
            double t = 0;
            double v = 0;
            Aserep.Tv_hp(name, h, p, ref t, ref v);
            return t;
        }

        private static (double p, double t) CriticalPoint
        {
            get
            {
                if (_criticalPoint == null)
                {
                    _criticalPoint = ReadCriticalPoint();
                }
                return _criticalPoint.Value;
            }
        }

        private static (double p, double t)? _criticalPoint;

        private static (double p, double t) ReadCriticalPoint()
        {
            double p = 0;
            double v = 0;
            double t = 0;
            double x = 0;
            Aserep.KRITCO2(ref p, ref v, ref t, ref x);
            return (p, t);
        }
    }
}
