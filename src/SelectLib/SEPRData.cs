/*
 * Carries four values readable by COM clients but settable only inside this assembly: LT and MT as
 * doubles, and EnergyIndex and TemperatureReference as integers. NewSEPRData is the only way to
 * create one, and the private constructor starts every value at zero.
 */
using System.Runtime.InteropServices;
using System.Diagnostics.CodeAnalysis;

namespace SelectLib
{
    [ClassInterface(ClassInterfaceType.None), ComVisible(true)]
    public class SEPRData : ISEPRData
    {
        private double _lt;
        private double _mt;
        private int _energyIndex;
        private int _tempRef;

        public double LT { get { return _lt; } internal set { _lt = value; } }

        public double MT { get { return _mt; } internal set { _mt = value; } }

        public int EnergyIndex { get { return _energyIndex; } internal set { _energyIndex = value; } }

        public int TemperatureReference { get { return _tempRef; } internal set { _tempRef = value; } }
       

        private SEPRData()
        {
            _lt = 0;
            _mt = 0;
            _energyIndex = 0;
            _tempRef = 0;
        }

        internal static SEPRData NewSEPRData(){
            return new SEPRData();
        }
    }
}
