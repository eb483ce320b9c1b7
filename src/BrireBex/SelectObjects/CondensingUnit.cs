using System;
using System.Collections.Generic;
using BrireBex.Models;

namespace BrireBex.SelectObjects
{
    /// <summary>
    /// A condensing unit from cond5.DWM, or an HLR unit (negative index) mirroring an HLR
    /// compressor. Refrigerant, power supply and the kind flags are those of its compressor.
    /// </summary>
    public class CondensingUnit : BaseModel
    {
        internal CondensingUnit(string name, int index, Compressor comp, double maxCond, Fan fan, int idUra, int idDraw2d, int idDraw3d, int idDrawPr, string introText, int usedInIde, double gasCoolerPressure, int idDwRange, string stdCond, int sysDesignCode, char unsInVol, CuType cuType, string spareParts, int oilType)
        {
            modelName = name;
            this.index = index;
            this.comp = comp;
            this.maxCond = maxCond;
            this.fan = fan;
            this.idUra = idUra;
            this.idDraw2d = idDraw2d;
            this.idDraw3d = idDraw3d;
            this.idDrawPr = idDrawPr;
            this.introText = introText;
            this.usedInIde = usedInIde;
            this.gasCoolerPressure = gasCoolerPressure;
            mechInd = idDwRange;
            this.stdCond = stdCond;
            systemDesignCode = sysDesignCode;
            this.unsInVol = unsInVol;
            CUType = cuType;
            this.spareParts = spareParts;
            this.oilType = oilType;
            refrigerant = comp.refrigerant;
            powerSupply = comp.powerSupply;
            isHlr = index < 0;
        }

        public Compressor comp { get; }

        public double maxCond { get; }

        public Fan fan { get; }

        public int idUra { get; }

        public string introText { get; }

        public int usedInIde { get; }

        /// <summary>
        /// Gas-cooler pressure in bar absolute (the reader adds 1.01 to a positive gauge value).
        /// </summary>
        public double gasCoolerPressure { get; }

        public string stdCond { get; }

        public char unsInVol { get; }

        internal CuType CUType { get; }

        public string spareParts { get; }

        public int oilType { get; }

        public Co2UnitData Co2Data { get; set; }

        public SystemCharge SystemCharge { get; set; }

        public int uperf_id { get; set; }

        /// <summary>
        /// The unit's own performance record (crate5.DWM index uperf_id), if any.
        /// </summary>
        public PerformanceData u_data { get; set; }

        /// <summary>
        /// Above 0 when the unit's performance record declares a SEPR status.
        /// </summary>
        public int SeprStatus => u_data?.status ?? 0;

        public List<TechItem> TubeDiameterData { get; } = new List<TechItem>();

        public List<TechItem> DesignPressureData { get; } = new List<TechItem>();

        public List<TechItem> MinRequiredSystemData { get; } = new List<TechItem>();

        public override bool IsNewCoolMediumTemp => comp.IsNewCoolMediumTemp;

        public override bool IsBoosterCycleCompatible => comp.IsBoosterCycleCompatible;

        public Compressor getComp() => comp;

        public override bool isEVI() => comp.isEVI();

        public override bool isDigital() => comp.isDigital();

        public override bool isVariableSpeed() => comp.isVariableSpeed();

        public override bool isInverter() => comp.isInverter();

        public override double getVNom() => comp.getVNom();

        public SeprResult SeprLt { get; private set; }

        public SeprResult SeprMt { get; private set; }

        public ErrorCode calculate(OpConditions opConditions, ProductClass productClass, bool matchRequirement, bool assumeAirCooled) => throw new NotImplementedException("issue 10");

        public double getValue(Params param) => throw new NotImplementedException("issue 10");

        public void CalcSepr() => throw new NotImplementedException("issue 10");
    }
}
