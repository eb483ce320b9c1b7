/*
 * Builds a tandem compressor from an existing Compressor by passing on its constructor arguments
 * and then copying its other settable fields and motor codes. It exposes the member indexes
 * id_66or50 and id_33 under readable names. The two member Compressor properties stay null until a
 * caller assigns them.
 */
namespace BrireBex.SelectObjects
{
    /// <summary>
    /// A tandem of a capacity-controlled and a fixed-speed compressor. The tandem record names its
    /// members by compressor index: id66or50 the capacity-controlled one, id33 the fixed-speed one.
    /// </summary>
    public class TandemCompressor : Compressor
    {
        public TandemCompressor(Compressor tandem)
            : base(tandem.modelName, tandem.nonUniqueId, tandem.bks_idx, tandem.elecInd, tandem.mechInd, tandem.index, tandem.idDraw2d, tandem.idDraw3d, tandem.idDrawPr, tandem.id_66or50, tandem.id_33, tandem.idIntroText, tandem.minCond, tandem.maxEvap, tandem.matchDual, tandem.pressMode, tandem.SparePartsKey, tandem.DocumentationKey, tandem.mapsMCcC, tandem.notSuppFlMC)
        {
            Drawing2d = tandem.Drawing2d;
            Drawing3d = tandem.Drawing3d;
            PhotoRealismDrawing = tandem.PhotoRealismDrawing;
            family = tandem.family;
            refrigerant = tandem.refrigerant;
            powerSupply = tandem.powerSupply;
            appRange = tandem.appRange;
            isHlr = tandem.isHlr;
            nominalVoltage = tandem.nominalVoltage;
            data = tandem.data;
            loaded66 = tandem.loaded66;
            loaded33 = tandem.loaded33;
            // The source's motor codes are appended to the existing list rather than replacing it.
            MotorCodes.AddRange(tandem.MotorCodes);
        }

        public int singleCapCtrlCompIdx => id_66or50;

        public int singleFixSpeedCompIdx => id_33;

        /// <summary>
        /// No value is set here or in the constructor, so code reading the members must handle
        /// null.
        /// </summary>
        public Compressor CapControlledComp { get; set; }

        public Compressor FixSpeedComp { get; set; }
    }
}
