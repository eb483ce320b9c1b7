/*
 * Builds a catalogue component as a BaseModel. The constructor copies each record field into a
 * read-only property or a base property. The technical-data, MOP, temperature-range,
 * bulb-temperature and controller lists start empty and are filled in place. No rating behaviour
 * is added, so BaseModel's defaults apply.
 */
using System.Collections.Generic;

namespace BrireBex.SelectObjects
{
    /// <summary>
    /// A component (valve and the like) from obbemexMod.DWM.
    /// </summary>
    public class Component : BaseModel
    {
        /// <summary>
        /// draw2d, draw3d and drawPr only set the drawing ids on the base; the DrawingData objects
        /// are assigned separately. Many parameters share the types int or double, so arguments
        /// given in the wrong order still compile.
        /// </summary>
        public Component(int index, string name, string link, double minEvap, double maxCond, int draw2d, int draw3d, int drawPr, string introText, string stdCond, string sparePartsKey, int appRange, int connectionType, int mopType, int equalizerType, int connectionSoU, double discharge, int valveType)
        {
            this.index = index;
            modelName = name;
            this.link = link;
            this.minEvap = minEvap;
            this.maxCond = maxCond;
            idDraw2d = draw2d;
            idDraw3d = draw3d;
            idDrawPr = drawPr;
            this.introText = introText;
            this.stdCond = stdCond;
            SparePartsKey = sparePartsKey;
            // appRange feeds BaseModel.ApplicationRange. A number outside that enum makes the
            // component Unknown, and it then passes only the AllModels filter.
            this.appRange = appRange;
            ConnectionType = connectionType;
            MOPType = mopType;
            EqualizerType = equalizerType;
            ConnectionSoU = connectionSoU;
            this.discharge = discharge;
            ValveType = valveType;
        }

        public string link { get; }

        public double minEvap { get; }

        public double maxCond { get; }

        public string introText { get; }

        public string stdCond { get; }

        public string SparePartsKey { get; }

        public double discharge { get; }

        public int ConnectionType { get; }

        /// <summary>
        /// 3 means the component fits either system of units.
        /// </summary>
        public int ConnectionSoU { get; }

        public int EqualizerType { get; }

        /// <summary>
        /// 3 means the component fits any MOP request.
        /// </summary>
        public int MOPType { get; }

        public int ValveType { get; }

        /// <summary>
        /// Settable, and null until assigned, unlike the lists below.
        /// </summary>
        public ObbemexCorrectionTable CorrectionTable { get; set; }

        public List<TechItem> ObbemexTechData { get; } = new List<TechItem>();

        public List<TechItem> MOPOptions { get; } = new List<TechItem>();

        public List<TechItem> TempRanges { get; } = new List<TechItem>();

        public List<TechItem> MaxBulbTemps { get; } = new List<TechItem>();

        public List<TechItem> Controllers { get; } = new List<TechItem>();
    }
}
