using System;
using System.Text;
using SelectConfiguration;

namespace BrireBex.SelectObjects
{
    /// <summary>
    /// A catalogue refrigerant. Its properties come from the refrigerant-property library
    /// (SelectConfiguration.Aserep) in SI: temperatures °C, pressures bar absolute, enthalpy kJ/kg,
    /// specific volume m³/kg, entropy kJ/(kg K).
    /// </summary>
    public class Refrigerant
    {
        public Refrigerant(string name, double version, int index, char classification, int ed)
        {
            this.name = name;
            this.version = version;
            this.index = index;
            // The header's classification char is the glide kind: 'N' no glide, 'D' glide rated at
            // dew point ('G' arrives here as 'D').
            glide = classification;
            SortOrder = ed;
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

        public string LibVersionNumber => throw new NotImplementedException("issue 4");

        public double CritTemp => throw new NotImplementedException("issue 4");

        public double critPress => throw new NotImplementedException("issue 4");

        public double CritPress => critPress;

        /// <summary>Dew pressure at temperature t.</summary>
        public double p_t_D(double t) => throw new NotImplementedException("issue 4");

        /// <summary>Bubble pressure at temperature t.</summary>
        public double p_t_B(double t) => throw new NotImplementedException("issue 4");

        /// <summary>Dew temperature at pressure p.</summary>
        public double t_p_D(double p) => throw new NotImplementedException("issue 4");

        /// <summary>Bubble (saturation liquid) temperature at pressure p.</summary>
        public double p1_t_B(double p) => throw new NotImplementedException("issue 4");

        /// <summary>Enthalpy of liquid at temperature t.</summary>
        public double h_L(double t) => throw new NotImplementedException("issue 4");

        /// <summary>Enthalpy of vapour (or gas) at temperature t and pressure p.</summary>
        public double h_V(double t, double p) => throw new NotImplementedException("issue 4");

        /// <summary>Specific volume of vapour (or gas) at temperature t and pressure p.</summary>
        public double v_V(double t, double p) => throw new NotImplementedException("issue 4");

        /// <summary>Entropy of vapour (or gas) at temperature t and pressure p.</summary>
        public double s_V(double t, double p) => throw new NotImplementedException("issue 4");

        /// <summary>Temperature of vapour (or gas) with enthalpy h at pressure p.</summary>
        public double t_hp(double h, double p) => throw new NotImplementedException("issue 4");
    }
}
