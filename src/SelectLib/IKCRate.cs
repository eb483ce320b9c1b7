/*
 * Declares the legacy rating and lookup calls that COM clients reach through IDispatch. The rating
 * calls come in two shapes. Grid methods fill caller-supplied two-dimensional arrays, one per
 * output plus an error-code grid. Single-point methods take one pair of temperatures and return
 * each result through a ref double, with a short error. Lookup calls come as first/next pairs that
 * share an index.
 */
using System;
using System.Runtime.InteropServices;

namespace SelectLib
{
    /// <summary>
    /// A common interface containing all the legacy functions available in API.
    /// </summary>
    [Guid("8303334B-3365-49ED-8F39-B9BA3102B42B")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IKCRate
    {
        /// <summary>
        /// The data version comes back as an int, and the other two versions as shorts.
        /// </summary>
        void version(out int datav, out short codev, out short progv);

        //Compressor calculations
        void CRating(string compModelName, int refrigCode, int powSupCode, bool tempMidpoint,
             bool suctionSGR, double suctionRetGasTemp, double subcooling, ref bool[] requiredOutput,
             ref double[,] capacity, ref double[,] power, ref double[,] current,
             ref double[,] massFlow, ref double[,] heatReject, ref int[,] errorCode);
        /// <summary>
        /// Takes the same arguments as CRating but for a unit model name, and adds a condTemp grid
        /// before errorCode.
        /// </summary>
        void CURating(string condModelName, int refrigCode, int powSupCode, bool tempMidpoint,
            bool suctionSGR, double suctionRetGasTemp, double subcooling, ref bool[] requiredOutput,
            ref double[,] capacity, ref double[,] power, ref double[,] current, ref double[,] massFlow,
            ref double[,] heatReject, ref double[,] condTemp, ref int[,] errorCode);
        /// <summary>
        /// Matches CRating except for freqLoad, a float passed by ref just before requiredOutput.
        /// </summary>
        void CCCRating(string compModelName, int refrigCode, int powSupCode, bool tempMidpoint,
            bool suctionSGR, double suctionRetGasTemp, double subcooling, ref float freqLoad, 
            ref bool[] requiredOutput, ref double[,] capacity, ref double[,] power, ref double[,] current,
            ref double[,] massFlow, ref double[,] heatReject, ref int[,] errorCode);


        /// <summary>
        /// anarray is declared as object, so it crosses COM as a VARIANT rather than a typed array.
        /// </summary>
        void Testing(string name, int number, double value, bool flag, object anarray);

        // Select9 methods:
        void C_Rating(int ID, ref string name, int @ref, int sup, double evap, double cond,
             bool ismid, bool isSGR, double sgr, double cool, ref double cap, ref double pel,
             ref double i, ref double mf, ref double hr, ref double hc, ref short error);

        /// <summary>
        /// Extends C_Rating with five more ref doubles (imf, tsi, psi, eco and lo), placed after hc
        /// and before error.
        /// </summary>
        void CVI_Rating(int ID, ref string name, int @ref, int sup, double evap, double cond,
            bool ismid, bool isSGR, double sgr, double cool, 
            ref double cap, ref double pel, ref double i, ref double mf, ref double hr, ref double hc, 
            ref double imf, ref double tsi, ref double psi, ref double eco, ref double lo, ref short error);

        /// <summary>
        /// Matches CVI_Rating except for the ref float freqload, placed after cool.
        /// </summary>
        void CCC_Rating(int ID, ref string name, int @ref, int sup, double evap, double cond, 
            bool ismid, bool isSGR, double sgr, double cool, ref float freqload,
            ref double cap, ref double pel, ref double i, ref double mf, ref double hr, ref double hc, 
            ref double imf, ref double tsi, ref double psi, ref double eco, ref double lo, ref short error);

        /// <summary>
        /// amb takes the place of cond among the inputs, and there is no cool or hc. Instead, cond
        /// comes back as a ref double output.
        /// </summary>
        void U_Rating(int ID, ref string name, int @ref, int sup, double evap, double amb,
             bool ismid, bool isSGR, double sgr,
             ref double cap, ref double pel, ref double i, ref double mf, ref double hr, ref double cond, ref short error);

        /// <summary>
        /// idx is out here, so no value passed in is read.
        /// </summary>
        void findFirstRefrig(out string name, out short code, out short kind, out int idx);
        /// <summary>
        /// Takes idx by ref: the value from findFirstRefrig or the previous call goes in, and an
        /// updated one can come back.
        /// </summary>
        void findNextRefrig(out string name, out short code, out short kind, ref int idx);

        // family utilities
        void findFirstFamily(out string name, out short code, out int idx);
        /// <summary>
        /// Same first/next index contract as the refrigerant pair, without the kind output.
        /// </summary>
        void findNextFamily(out string name, out short code, ref int idx);

        // supply utilities
        void findFirstSupply(out string name, out int code, out short freq, out short phases, out double vnom, out int idx);
        /// <summary>
        /// Each supply entry reports freq and phases as shorts and vnom as a double.
        /// </summary>
        void findNextSupply(out string name, out int code, out short freq, out short phases, out double vnom, ref int idx);

        // compressor utilities
        void findFirstModel(short @ref, short sup, out string name, out int code, out short fam, out double swvol, out short cctrl, out int idx);
        void findNextModel(short @ref, short sup, out string name, out int code, out short fam, out double swvol, out short cctrl, ref int idx);

        // condenser utilities:
        void findFirstUFamily(out string name, out short code, out int idx);
        /// <summary>
        /// Mirrors findFirstFamily/findNextFamily signature for signature.
        /// </summary>
        void findNextUFamily(out string name, out short code, ref int idx);

        /// <summary>
        /// Unit models report sepr as a short in place of the compressor pair's swvol and cctrl.
        /// </summary>
        void findFirstUModel(short @ref, short sup, out string name, out int code, out short fam, out short sepr, out int idx);
        void findNextUModel(short @ref, short sup, out string name, out int code, out short fam, out short sepr, ref int idx);

        /// <summary>
        /// Returns one-dimensional coefficient arrays for capacity, power, current and mass flow.
        /// opconds and inImperial are inputs that CRating lacks.
        /// </summary>
        void CPIDcoeffs(string compModelName, int refrigCode, int powSupCode, bool tempMidPoint, int opconds,
             bool isSGR, double gasTemp, double subcooling,  bool inImperial,
             ref double[] capacity, ref double[] power, ref double[] current, ref double[] massFlow);

        /// <summary>
        /// envIndex is ref and there is no separate first call, unlike the find pairs. count is a
        /// short.
        /// </summary>
        void getEnvelope(int modelID, string modelName, short refCode, short supCode, float freqLoad,
            ref short envIndex, out short envType, out bool isSGR, out double gasTemp, out short count, ref double[,] points);
    }
}
