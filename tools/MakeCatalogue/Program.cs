/*
 * Generates the sample catalogue by describing each table as tuple arrays and encoding them as
 * fixed-length binary records, plus one plain-text .REF file per fluid. Main writes the files one
 * after another; each Write call renders its Record sequence at that file's record length and
 * prints how many records it wrote. Most files open with a header record carrying Version, built
 * by Head or written inline, and records refer to each other by index: comp5 and cond5 rows point
 * at crate5 entries, envdata5 points point at crate5 entries and their envelope slots, and
 * header25 kinds sort the compTech5, condTech5 and access5 rows. The output folder is found from
 * this source file's path, not from the working directory.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;

namespace MakeCatalogue
{
    /// <summary>
    /// Writes the sample catalogue, the 22 binary files that FileReader/SelectReader.cs loads, into
    /// src/SelectLib/Data, with a .REF file of fluid constants for each refrigerant. The polynomial
    /// coefficients were fitted to a displacement × volumetric efficiency × suction density ×
    /// enthalpy difference model; their term order is [1, te, tc, te², te·tc, tc², te³, te²·tc,
    /// te·tc², tc³] (tc is the discharge pressure in bar for the CO2 compressor).
    /// </summary>
    internal static class Program
    {
        /// <summary>
        /// Written as a Single in header5's first record, in every refrigerant record and in each
        /// Head record, and as a Double in crate5's header record.
        /// </summary>
        private const double Version = 45904.0;
        /// <summary>
        /// The first field of header5's header record, a 16-bit integer.
        /// </summary>
        private const int DataLevel = 980;

        // header5.DWM refrigerants: glide 'G' (a blend with glide, read as dew 'D') or 'N'.
        private static readonly (int Index, string Name, char Glide, string Safety, int Gwp)[] Refrigerants =
        {
            (1, "R404A", 'G', "A1", 3922),
            (2, "R134a", 'N', "A1", 1430),
            (3, "R407F", 'G', "A1", 1825),
            (4, "R744", 'N', "A1", 1),
        };

        // header5.DWM families: 'C' compressor families, 'U' condensing-unit families (stored + 1000).
        // Code (the record's Single) digits SS T CC: set index, TechnologyType (2 scrolls) and
        // CategoryType (1 refrigeration, 12 outdoor).
        private static readonly (int Index, string Name, char Class, int Code)[] Families =
        {
            (1, "Scroll compressors", 'C', 201),
            (2, "Variable-speed scrolls", 'C', 201),
            (3, "Digital scroll compressors", 'C', 201),
            (4, "Vapour-injection scrolls", 'C', 201),
            (5, "CO2 transcritical scrolls", 'C', 201),
            (1, "Condensing units", 'U', 212),
            (2, "CO2 condensing units", 'U', 212),
            (20, "CO2 medium-temperature units", 'U', 212),
            (10, "HLR scrolls", 'C', 10211),   // set index 10 (HLR), category 11 (HLR)
        };

        // envtype5.DWM envelope types (code == type): x1 return gas °C, or 0 and x2 the superheat K.
        private static readonly (string Name, int Code, double X1, double X2)[] EnvelopeTypes =
        {
            ("Superheat 10 K", 1, 0, 10),
            ("Return gas 20 C", 2, 20, 0),
        };

        // envtype5.DWM power supplies (code == type >= 45).
        private static readonly (string Name, int Code, int Hz)[] Supplies =
        {
            ("400V/3/50Hz", 45, 50),
            ("460V/3/60Hz", 46, 60),
            ("230V/1/50Hz", 47, 50),
        };

        // motcod5.DWM: voltage, supply text (frame), start and direct-on-line connection, cos phi, poles.
        private static readonly (int Index, string Code, string Volts, string Supply, string Start, string Dol, double Cos, int Poles)[] MotorCodes =
        {
            (1, "TFD", "400", "380-420V/3/50Hz", "-", "Y", 0.85, 2),
            (2, "TF5", "460", "440-480V/3/60Hz", "-", "Y", 0.86, 2),
            (3, "PFV", "230", "220-240V/1/50Hz", "-", "-", 0.97, 2),
            (4, "TFC", "230", "220-240V/3/50Hz", "-", "D", 0.85, 2),
            (10, "TWD", "400", "380-420V/3/50Hz", "Y/D", "D", 0.85, 2),
        };

        // comp5.DWM: index = nonUniqueId = modelIndex = elInd = mechInd = crate5 index.
        private static readonly (int Index, string Name, int Family, int Refrigerant, int Supply, int[] Mc, int AppRange, int PressMode, double MinCond, double MaxEvap, int Id66, int Id33)[] Compressors =
        {
            (1, "SCF-170-404", 1, 1, 45, new[] { 1, 4 }, 2, 0, 15, 12.5, 0, 0),
            (2, "SCV-100-134", 2, 2, 47, new[] { 3 }, 2, 0, 15, 15, 0, 0),
            (3, "SCM-120-404", 3, 1, 45, new[] { 1 }, 2, 0, 15, 12.5, 6, 7),
            (4, "SCE-140-407F", 4, 3, 46, new[] { 2 }, 1, 0, 20, 0, 0, 0),
            (5, "SCT-045-744", 5, 4, 45, new[] { 1 }, 2, 1, 40, 5, 0, 0),
            (30, "SCB-045-744", 5, 4, 45, new[] { 1 }, 2, 1, 40, 5, 0, 0),
            // A hidden tandem (family 24 is not loaded) of its variable-speed and fixed-speed members.
            (40, "SCM-100-744", 24, 4, 45, new[] { 1 }, 2, 0, 5, 5, 41, 42),
            (41, "SCV-040-744", 24, 4, 45, new[] { 1 }, 2, 0, 5, 5, 0, 0),
            (42, "SCF-060-744", 24, 4, 45, new[] { 1 }, 2, 0, 5, 5, 0, 0),
            (20, "HLR-130-404", 10, 1, 45, new[] { 1, 10 }, 2, 0, 15, 12.5, 0, 0),
            (21, "SCR-100-134", 2, 2, 47, new[] { 3 }, 2, 0, 15, 15, 0, 0),
        };

        /// <summary>
        /// Fixed-speed scroll, crate5 entry 1 (SCF-170-404): four ten-term sets for capacity,
        /// power, current and mass flow in the term order above; PerformanceRecord fills the
        /// remaining two of six slots with nothing and flags them unused.
        /// </summary>
        private static readonly double[][] CapFix =
        {
            new[] { 22.66483, 0.8132826, -0.201954, 0.01098906, -0.006044575, -8.88662e-05, 5.493666e-05, -6.060211e-05, -1.271027e-06, 1.093536e-06 },
            new[] { 0.104718, -0.1113408, 0.1202844, -0.00292827, 0.003734274, -0.0006021368, -2.216832e-05, 3.660276e-05, -1.662856e-05, 3.934204e-06 },
            new[] { 2.501322, -0.1089065, 0.09301083, -0.003105999, 0.003323386, 0.0003737741, -2.629933e-05, 3.468263e-05, -5.566279e-06, -1.128245e-06 },
            new[] { 124.7087, 3.875632, -0.04911928, 0.04636318, 2.44596e-05, -0.0006059704, 0.0002396673, -2.331691e-06, 1.379662e-06, -2.966611e-06 },
        };

        // The HLR compressor: the fixed-speed scroll at 3/4 of its displacement.
        private static readonly double[][] CapHlr = CapFix.Select(c => c.Select(x => 0.75 * x).ToArray()).ToArray();

        /// <summary>
        /// Variable-speed scroll, the rating-speed sets of crate5 entries 2 and 21; the rpmdata
        /// factors, 1 at 50 Hz, scale them to other speeds.
        /// </summary>
        private static readonly double[][] CapVs =
        {
            new[] { 7.643805, 0.2965183, -0.05424164, 0.004397965, -0.001826992, -5.439948e-05, 2.454719e-05, -2.165858e-05, -3.599553e-07, 4.129654e-07 },
            new[] { 0.05190638, -0.03784565, 0.04102379, -0.001125192, 0.001435945, -0.0002180198, -9.557209e-06, 1.590121e-05, -6.866393e-06, 1.706688e-06 },
            new[] { 0.5326597, -0.1696354, 0.1838807, -0.005043443, 0.006436327, -0.0009772291, -4.283823e-05, 7.127392e-05, -3.07772e-05, 7.649878e-06 },
            new[] { 36.20653, 1.269065, -0.0165508, 0.01717294, 1.1079e-05, -0.0002268454, 0.0001016132, -9.238758e-07, 8.374404e-07, -1.582197e-06 },
        };

        /// <summary>
        /// Digital scroll, crate5 entry 3 (SCM-120-404); that compressor's Id66 and Id33 fields, 6
        /// and 7, point at the entries built from the next two sets.
        /// </summary>
        private static readonly double[][] CapDigital =
        {
            new[] { 15.9987, 0.5740818, -0.1425558, 0.007756984, -0.004266759, -6.272908e-05, 3.877882e-05, -4.277796e-05, -8.971956e-07, 7.719076e-07 },
            new[] { 0.07391859, -0.07859354, 0.08490661, -0.002067014, 0.002635958, -0.0004250377, -1.564822e-05, 2.583724e-05, -1.173781e-05, 2.777085e-06 },
            new[] { 1.856271, -0.07527343, 0.06346453, -0.002156302, 0.002283427, 0.0002889578, -1.835909e-05, 2.394884e-05, -3.406619e-06, -8.985375e-07 },
            new[] { 88.02965, 2.73574, -0.03467243, 0.03272695, 1.72656e-05, -0.0004277438, 0.0001691769, -1.6459e-06, 9.738789e-07, -2.094079e-06 },
        };

        /// <summary>
        /// crate5 entry 6, reached only through compressor 3's Id66.
        /// </summary>
        private static readonly double[][] CapDigital66 =
        {
            new[] { 10.55914, 0.378894, -0.09408682, 0.005119609, -0.002816061, -4.140119e-05, 2.559402e-05, -2.823345e-05, -5.921491e-07, 5.09459e-07 },
            new[] { 0.0512995, -0.05454392, 0.05892519, -0.001434508, 0.001829355, -0.0002949762, -1.085987e-05, 1.793105e-05, -8.146039e-06, 1.927297e-06 },
            new[] { 1.972488, -0.04997991, 0.04204211, -0.001435005, 0.001511364, 0.0001952628, -1.224067e-05, 1.592176e-05, -2.113163e-06, -5.775087e-07 },
            new[] { 58.09957, 1.805588, -0.02288381, 0.02159979, 1.13953e-05, -0.0002823109, 0.0001116568, -1.086294e-06, 6.427601e-07, -1.382092e-06 },
        };

        /// <summary>
        /// crate5 entry 7, reached through compressor 3's Id33; its envelope is EnvDigital33.
        /// </summary>
        private static readonly double[][] CapDigital33 =
        {
            new[] { 5.277277, 0.1896143, -0.04702321, 0.002596384, -0.001416464, -2.050883e-05, 1.342949e-05, -1.4827e-05, -2.666137e-07, 2.628137e-07 },
            new[] { 0.02352938, -0.03247513, 0.03453524, -0.000882246, 0.001121447, -0.0001940093, -7.032025e-06, 1.167124e-05, -5.545868e-06, 1.310904e-06 },
            new[] { 2.09744, -0.02483823, 0.02010785, -0.0007468696, 0.0007254019, 0.0001386197, -6.764331e-06, 8.210262e-06, -2.932578e-07, -5.825943e-07 },
            new[] { 29.04804, 0.9024108, -0.01140825, 0.0108244, 9.631711e-06, -0.000142976, 5.743387e-05, -5.117002e-07, 2.573561e-07, -6.704422e-07 },
        };

        // Capacity, power, current, mass flow, then K_VE2 = intermediate dew temperature °C and
        // K_IE = injection mass flow g/s (economizer: liquid out at TsiDew + 5 K, injection superheat 5 K).
        private static readonly double[][] CapEvi =
        {
            new[] { 19.16955, 0.6001076, -0.07370032, 0.006708457, -0.002218393, 9.620963e-05, 2.611796e-05, -1.950895e-05, 2.222277e-06, -9.41619e-08 },
            new[] { 0.4768176, -0.08187127, 0.1113286, -0.002167242, 0.002927523, -0.0004323626, -1.485583e-05, 2.301297e-05, -7.331407e-06, 3.813827e-06 },
            new[] { 2.010964, -0.0882716, 0.1039208, -0.00232556, 0.003086081, -0.0001268445, -1.783285e-05, 2.429397e-05, -4.442772e-06, 3.017584e-06 },
            new[] { 90.60813, 2.869145, -0.02597085, 0.03402341, -0.0002255122, -0.0002104692, 0.0001582885, -5.35433e-07, -1.683733e-06, -9.135091e-08 },
            new[] { 2.923832, 0.5113716, 0.5111882, -0.001013107, 0.002088276, -0.0009819497, 2.306484e-06, -1.324027e-06, -2.236481e-06, 1.458098e-06 },
            new[] { -7.372436, -0.530213, 0.2702216, -0.01112105, 0.005212102, 0.001659688, -7.390495e-05, 5.647289e-05, 6.987588e-05, 2.005827e-05 },
        };

        /// <summary>
        /// CO2 transcritical scroll, shared by crate5 entries 5 and 30 (30 adds SubType 1024); y is
        /// the discharge pressure in bar.
        /// </summary>
        private static readonly double[][] CapCo2 =
        {
            new[] { 38.15098, 0.909589, -0.514242, 0.005310536, -0.01083365, 0.003021116, -4.457669e-06, -4.123881e-05, 4.719732e-05, -4.417496e-06 },
            new[] { -5.603044, -0.2412209, 0.2107831, -0.003625568, 0.003842817, -0.001399908, -2.039935e-05, 2.237892e-05, -1.41172e-05, 4.146866e-06 },
            new[] { -2.001435, -0.202443, 0.1418403, -0.003252836, 0.002587684, -0.0003979048, -2.084771e-05, 1.345758e-05, -5.595469e-06, 4.56912e-07 },
            new[] { 98.08239, 2.648616, -0.05897841, 0.02812155, -2.007938e-05, -1.549735e-06, 0.0001330779, -1.389416e-06, -1.477247e-08, 6.982851e-09 },
        };

        // CO2 medium-temperature scrolls: the variable-speed tandem member at 50 Hz, then the fixed-speed one.
        private static readonly double[][] CapCo2MtVs =
        {
            new[] { 19.07869, 0.4574071, -0.2075335, 0.003266707, -0.004337203, -4.290781e-05, 4.609864e-06, -3.103783e-05, -4.634082e-07, 2.475854e-06 },
            new[] { 0.1534499, -0.1281073, 0.1289168, -0.00266308, 0.002915394, -0.0002330474, -1.397979e-05, 1.349912e-05, 2.764888e-06, -2.248785e-06 },
            new[] { 0.8685373, -0.2241877, 0.2256043, -0.00466039, 0.005101939, -0.000407833, -2.446463e-05, 2.362346e-05, 4.838553e-06, -3.935373e-06 },
            new[] { 78.04047, 1.906771, -0.101354, 0.01450275, 0.0003068536, -0.0009800776, 3.207447e-05, -2.368502e-06, 4.88019e-06, -3.214958e-06 },
        };

        /// <summary>
        /// crate5 entry 42 (SCF-060-744); tandem entry 40 has no sets of its own, so all six of its
        /// coefficient flags are 0.
        /// </summary>
        private static readonly double[][] CapCo2MtFix =
        {
            new[] { 28.61804, 0.6861107, -0.3113002, 0.004900061, -0.006505805, -6.436172e-05, 6.914796e-06, -4.655674e-05, -6.951123e-07, 3.713782e-06 },
            new[] { 0.1551748, -0.1921609, 0.1933751, -0.00399462, 0.004373091, -0.0003495711, -2.096969e-05, 2.024868e-05, 4.147331e-06, -3.373177e-06 },
            new[] { 0.8715559, -0.3362816, 0.3384065, -0.006990585, 0.007652909, -0.0006117495, -3.669695e-05, 3.543519e-05, 7.25783e-06, -5.90306e-06 },
            new[] { 117.0607, 2.860157, -0.152031, 0.02175413, 0.0004602804, -0.001470116, 4.81117e-05, -3.552753e-06, 7.320285e-06, -4.822437e-06 },
        };

        // Condenser of units 11 and 46: heat rejection kW = 1.0 (tc - ambient), fan 0.15 kW, 0.7 A (x = ambient, y = tc).
        private static readonly double[][] Condenser =
        {
            new[] { 0.0, -1.0, 1.0 },
            new[] { 0.15 },
            new[] { 0.7 },
        };

        // crate5.DWM. Limits: maxpower kW, maxDisTemp °C, minps, maxpr, minpdiff, minpd, maxpd (bar).
        // Speed: rating speed Hz of a variable-speed entry (0 fixed). Slots: envelope type per slot.
        // Status 1 on a unit's record marks the unit SEPR-compliant. SubType 1024: booster-cycle compatible.
        private static readonly (int Index, int Type, int SubType, double Disp, double[] Limits, int Valid, double[][] Coeffs, int Speed, int Hz, int[] Slots, double Superheat, double Subcooling, int Status)[] Performance =
        {
            (1, 2, 0, 17.0, new double[] { 7.5, 140, 1.8, 11, 2.5, 8, 30 }, 1, CapFix, 0, 50, new[] { 1, 2 }, 10, 0, 0),
            (2, 2, 512, 10.0, new double[] { 7.0, 140, 0.9, 14, 1.0, 4, 22 }, 1, CapVs, 50, 50, new[] { 1 }, 10, 0, 0),
            (3, 2, 64, 12.0, new double[] { 5.3, 140, 1.8, 11, 2.5, 8, 30 }, 1, CapDigital, 0, 50, new[] { 1 }, 10, 0, 0),
            (4, 7, 0, 16.8, new double[] { 7.4, 135, 0.95, 21, 5, 8.5, 28 }, 9, CapEvi, 0, 60, new[] { 1 }, 10, 0, 0),
            (5, 10, 0, 4.5, new double[] { 7.1, 160, 15, 6, 4.5, 35, 120 }, 6, CapCo2, 0, 50, new[] { 1 }, 10, 0, 0),
            (6, 2, 64, 12.0, new double[] { 5.3, 140, 1.8, 11, 2.5, 8, 30 }, 1, CapDigital66, 0, 50, new[] { 1 }, 10, 0, 0),
            (7, 2, 64, 12.0, new double[] { 5.3, 140, 1.8, 11, 2.5, 8, 30 }, 1, CapDigital33, 0, 50, new[] { 1 }, 10, 0, 0),
            (11, 0, 0, 0, new double[7], 0, Condenser, 0, 50, new int[0], 0, 2, 1),
            (30, 10, 1024, 4.5, new double[] { 7.1, 160, 15, 6, 4.5, 35, 120 }, 6, CapCo2, 0, 50, new[] { 1 }, 10, 0, 0),
            (40, 2, 256, 10.0, new double[] { 12, 135, 10, 6, 5, 30, 120 }, 1, new double[0][], 0, 50, new[] { 1 }, 10, 0, 0),
            (41, 2, 512, 4.0, new double[] { 5, 135, 10, 6, 5, 30, 120 }, 1, CapCo2MtVs, 50, 50, new[] { 1 }, 10, 0, 0),
            (42, 2, 0, 6.0, new double[] { 7.5, 135, 10, 6, 5, 30, 120 }, 1, CapCo2MtFix, 0, 50, new[] { 1 }, 10, 0, 0),
            (46, 0, 0, 0, new double[7], 0, Condenser, 0, 60, new int[0], 0, 2, 0),
            (20, 2, 0, 12.75, new double[] { 5.6, 140, 1.8, 11, 2.5, 8, 30 }, 1, CapHlr, 0, 50, new[] { 1 }, 10, 0, 0),
            (21, 2, 512, 10.0, new double[] { 7.0, 140, 0.9, 14, 1.0, 4, 22 }, 1, CapVs, 2900, 50, new[] { 1 }, 10, 0, 0),
        };

        // Envelope polygons (te, tc) pairs: the low-te side upwards, then the high-te side downwards.
        private static readonly double[] EnvScroll = { -30, 15, -30, 45, -20, 55, -10, 60, 12.5, 60, 12.5, 27, 0, 15 };
        /// <summary>
        /// Entry 1's sequence-1 polygon, tied to slot 2 whose envelope type is 2 (return gas 20
        /// °C); it has eight points against EnvScroll's seven, adding (0, 60) and lowering the
        /// low-te side.
        /// </summary>
        private static readonly double[] EnvScrollSgr = { -30, 15, -30, 40, -20, 50, -10, 57, 0, 60, 12.5, 60, 12.5, 27, 0, 15 };
        /// <summary>
        /// Used only by crate5 entry 7.
        /// </summary>
        private static readonly double[] EnvDigital33 = { -25, 15, -25, 42, -15, 52, -5, 57, 12.5, 57, 12.5, 27, 0, 15 };
        /// <summary>
        /// EnvVs30, EnvVs50 and EnvVs100 serve entry 2 at 30, 50 and 100 Hz and entry 21 at 1740,
        /// 2900 and 5800 rpm, which are 58 × 30, 58 × 50 and 58 × 100.
        /// </summary>
        private static readonly double[] EnvVs30 = { -20, 20, -20, 45, -10, 55, 0, 60, 15, 60, 15, 30, 5, 20 };
        private static readonly double[] EnvVs50 = { -25, 15, -25, 50, -10, 65, 0, 68, 15, 68, 15, 30, 5, 15 };
        private static readonly double[] EnvVs100 = { -25, 15, -25, 45, -10, 58, 0, 63, 12.5, 63, 12.5, 30, 5, 15 };
        /// <summary>
        /// Entry 4, the vapour-injection scroll rated at 60 Hz.
        /// </summary>
        private static readonly double[] EnvEvi = { -40, 20, -40, 50, -30, 58, -20, 60, 0, 60, 0, 25, -10, 20 };
        /// <summary>
        /// Entries 5 and 30; tc here is the discharge pressure in bar, 40 to 110.
        /// </summary>
        private static readonly double[] EnvCo2 = { -25, 40, -25, 90, -15, 105, -10, 110, 5, 110, 5, 50, 0, 40 };
        /// <summary>
        /// Entries 40, 41 (at 30 and at 70 Hz) and 42 of the CO2 medium-temperature tandem all use
        /// this one polygon.
        /// </summary>
        private static readonly double[] EnvCo2Mt = { -35, 5, -35, 42, -25, 48, -10, 50, 5, 50, 5, 15, -5, 5 };

        // envdata5.DWM: crate5 index, sequence (= slot), control (speed in Hz of a variable-speed polygon, else 0).
        private static readonly (int Perf, int Sequence, int Control, double[] Points)[] Envelopes =
        {
            (1, 0, 0, EnvScroll), (1, 1, 0, EnvScrollSgr),
            (2, 0, 30, EnvVs30), (2, 0, 50, EnvVs50), (2, 0, 100, EnvVs100),
            (3, 0, 0, EnvScroll), (6, 0, 0, EnvScroll), (7, 0, 0, EnvDigital33),
            (4, 0, 0, EnvEvi), (5, 0, 0, EnvCo2),
            (30, 0, 0, EnvCo2),
            (40, 0, 0, EnvCo2Mt), (41, 0, 30, EnvCo2Mt), (41, 0, 70, EnvCo2Mt), (42, 0, 0, EnvCo2Mt),
            (20, 0, 0, EnvScroll), (21, 0, 1740, EnvVs30), (21, 0, 2900, EnvVs50), (21, 0, 5800, EnvVs100),   // 21 in rpm
        };

        // rpmdata.DWM for crate5 entry 2, control kind 2 (speeds in Hz): 8 speeds, then the factors on
        // the 50 Hz capacity, power, current and mass flow at each speed.
        private static readonly double[] SpeedData =
        {
            30, 40, 50, 60, 70, 80, 90, 100,
            0.5822, 0.7911, 1, 1.209, 1.418, 1.627, 1.836, 2.044,
            0.6137, 0.8068, 1, 1.2, 1.412, 1.644, 1.905, 2.207,
            0.6308, 0.8153, 1, 1.191, 1.394, 1.616, 1.865, 2.153,
            0.5822, 0.7911, 1, 1.209, 1.418, 1.627, 1.836, 2.044,
        };

        // rpmdata.DWM for crate5 entry 21, control kind 1: the same speeds in rpm of its 2-pole motor
        // (58 rpm per Hz), the same factors.
        private static readonly double[] SpeedDataRpm = SpeedData.Select((v, k) => k < 8 ? 58 * v : v).ToArray();

        // cond5.DWM. MaxCond is the auxiliary power loss kW for the gas-cooler unit (cuType 1).
        // The booster unit 35 has no receiver: its flash tank is at the caller's pressure.
        private static readonly (int Index, string Name, int Family, int Comp, int[] Mc, double MaxCond, double MinEvap, int IdUra, double GasCoolerGauge, int Design, int CuType, double ReceiverP, int UperIdx, double SwitchPoint)[] Units =
        {
            (11, "CUF-170-404", 1, 1, new[] { 1, 4 }, 60, -30, 1, 0, 0, 0, 0, 11, 0),
            (12, "CUT-045-744", 2, 5, new[] { 1 }, 0.1, -25, 2, 89, 9, 1, 35, 0, 26),
            (35, "CUB-045-744", 2, 30, new[] { 1 }, 0.1, -25, 2, 89, 9, 1, 0, 0, 26),
            (45, "CUM-100-744", 20, 40, new[] { 1 }, 0.1, -35, 20, 89, 9, 1, 35, 0, 26),
            (46, "CUE-140-407F", 1, 4, new[] { 2 }, 60, -40, 0, 0, 0, 0, 0, 46, 0),
        };

        // condmod.DWM for idUra 2 and 20: code, FctMaxLimit, FctMinLimit, terms.
        private static readonly (int Code, double Max, double Min, double[] Terms)[] CondMods =
        {
            (0, 0, 20, new[] { 8.0, -0.05, 0, 0 }),
            (1, 100, 0, new[] { 3.0, 0, 0, 0 }),
            (2, 110, 75, new[] { 3.0, 2.5, 0, 0 }),
            (3, 100, 0, new[] { 0.01, 0, 0, 3.0e-7 }),
            (4, 0, 0, new[] { 1.6, 0.6, 0.7, 0 }),
        };

        // ctrlset.DWM for idUra 20: ambient °C, compressor speed and fan speed relative to their maximum.
        private static readonly (double Ambient, double Compressor, double Fan)[] ControllerSettings =
        {
            (10, 1, 0.3), (20, 1, 0.6), (30, 1, 1),
        };

        // condSysCh.DWM: unit, min charge kg, free volume LPS, HPS, condenser, condensing line, receiver, liquid line (l).
        private static readonly (int Unit, double[] Values)[] SystemCharges =
        {
            (11, new[] { 2.5, 3.0, 1.5, 2.2, 0.3, 6.5, 0.2 }),
            (12, new[] { 4.5, 5.0, 2.5, 3.5, 0.5, 12.0, 0.3 }),
        };

        // header25.DWM: index, kind (M mechanical, E electrical, A accessory), id type C (by nonUniqueId / unit index).
        private static readonly (int Index, char Kind)[] TechHeaders =
        {
            (2401, 'M'), (2402, 'M'), (2403, 'M'), (2404, 'M'), (2490, 'M'), (2491, 'M'),
            (16001, 'E'), (16002, 'E'), (16003, 'E'),
            (3001, 'A'), (3002, 'A'), (3003, 'A'), (3004, 'A'), (3005, 'A'),
        };

        // compTech5.DWM: nonUniqueId, header, value.
        private static readonly (int Id, int Header, string Value)[] CompressorTech =
        {
            (1, 2401, "36"), (1, 2402, "1.9"), (1, 2403, "22 mm"), (1, 2404, "16 mm"), (1, 16001, "11.5"), (1, 16002, "50"), (1, 16003, "Internal"),
            (2, 2401, "30"), (2, 2402, "1.2"), (2, 2403, "16 mm"), (2, 2404, "12 mm"), (2, 16001, "16"), (2, 16003, "Drive"),
            (3, 2401, "30"), (3, 2402, "1.5"), (3, 2403, "22 mm"), (3, 2404, "16 mm"), (3, 16001, "8.5"), (3, 16002, "40"), (3, 16003, "Internal"),
            (4, 2401, "40"), (4, 2402, "1.9"), (4, 2403, "22 mm"), (4, 2404, "16 mm"), (4, 16001, "9.5"), (4, 16002, "52"), (4, 16003, "Internal"),
            (5, 2401, "38"), (5, 2402, "1.0"), (5, 2403, "16 mm"), (5, 2404, "10 mm"), (5, 16001, "12"), (5, 16002, "55"), (5, 16003, "Internal"),
            (20, 2401, "34"), (20, 2402, "1.7"), (20, 16001, "9"), (20, 16002, "45"),
        };

        // condTech5.DWM: unit index, header, value (fan power 2490 in kW).
        private static readonly (int Id, int Header, string Value)[] UnitTech =
        {
            (11, 2401, "95"), (11, 2490, "0.15"), (11, 2491, "6.5"), (11, 16001, "14"),
            (12, 2401, "180"), (12, 2490, "0.31"), (12, 2491, "12"), (12, 16001, "16"),
            (45, 2401, "210"), (46, 2401, "120"), (46, 2490, "0.15"),
        };

        // access5.DWM: id (compressor nonUniqueId or unit index), header, quantity, product type, I included / O optional.
        private static readonly (int Id, int Header, int Quantity, char Product, char OptInc)[] Accessories =
        {
            (1, 3001, 1, 'R', 'O'), (1, 3002, 2, 'R', 'I'), (1, 3003, 1, 'R', 'O'),
            (2, 3002, 2, 'R', 'I'), (3, 3002, 2, 'R', 'I'), (3, 3001, 1, 'R', 'O'),
            (4, 3002, 3, 'R', 'I'), (4, 3001, 1, 'R', 'I'), (5, 3002, 2, 'R', 'I'), (5, 3001, 1, 'R', 'I'),
            (11, 3004, 1, 'U', 'I'), (11, 3001, 1, 'U', 'O'), (12, 3004, 1, 'U', 'I'), (12, 3005, 1, 'U', 'I'),
            (20, 3002, 1, 'R', 'I'),
        };

        // <name>.REF: the fluid constants the refrigerant-property stand-in (stubs/Aserep) reads.
        private static readonly (string Name, string Constants)[] Fluids =
        {
            ("R404A", "# R404A (R125/R143a/R134a 44/52/4)\nM=97.60\nTc=72.12\npc=37.35\nZc=0.261\nomega=0.293\nTb=-46.22\nglide=0.75\ncpV=0.86\ncpL=1.45\n"),
            ("R134a", "# R134a (1,1,1,2-tetrafluoroethane)\nM=102.03\nTc=101.06\npc=40.593\nZc=0.260\nomega=0.3268\nTb=-26.07\ncpV=0.83\ncpL=1.40\n"),
            ("R407F", "# R407F (R32/R125/R134a 30/30/40)\nM=82.1\nTc=82.6\npc=47.5\nZc=0.26\nomega=0.268\nTb=-46.1\nglide=6.4\ncpV=0.88\ncpL=1.50\n"),
            ("R744", "# R744 (carbon dioxide); Tb and pb are its triple point\nM=44.01\nTc=30.98\npc=73.77\nZc=0.2746\nomega=0.2239\nTb=-56.56\npb=5.187\ncpV=0.85\ncpL=2.40\n"),
        };

        /// <summary>
        /// Directory.CreateDirectory does nothing when the folder exists and File.WriteAllBytes
        /// replaces existing files, so a rerun overwrites the catalogue in place.
        /// </summary>
        private static void Main()
        {
            var dir = DataFolder();
            Directory.CreateDirectory(dir);

            // Record length 50: the header (DataLevel, 37 zeros, Version as a Single, 7 zeros: 2 +
            // 37 + 4 + 7), then refrigerant rows tagged 'R' (2 + 35 + 1 + 1 + 4 + 3 + 2 + 2) and
            // family rows tagged 'F' (2 + 35 + 1 + 1 + 4 + 7) with the family code stored as a
            // Single.
            Write(dir, "header5.DWM", 50, new[] { new Record().I16(DataLevel).Zeros(37).F32(Version).Zeros(7) }
                .Concat(Refrigerants.Select(r => new Record().U16(r.Index).Str(r.Name, 35).U8('R').U8(r.Glide).F32(Version).Str(r.Safety, 3).U16(r.Gwp).U16(r.Index)))
                .Concat(Families.Select(f => new Record().U16(f.Index).Str(f.Name, 35).U8('F').U8(f.Class).F32(f.Code).Zeros(7))));

            // Envelope types and supplies share one 89-byte layout (75 + 2 + 2 + 2 + 4 + 4): the
            // code is written twice around a zero, and a supply stores its Hz in both float
            // fields.
            Write(dir, "envtype5.DWM", 89, new[] { Head(89, 81) }
                .Concat(EnvelopeTypes.Select(e => new Record().Str(e.Name, 75).U16(e.Code).I16(0).I16(e.Code).F32(e.X1).F32(e.X2)))
                .Concat(Supplies.Select(s => new Record().Str(s.Name, 75).U16(s.Code).I16(0).I16(s.Code).F32(s.Hz).F32(s.Hz))));

            // 2 + 3 + 25 + 15 + 15 + 15 + 4 + 2 + 2 = 83 bytes per motor code; the trailing U16 is
            // always 0.
            Write(dir, "motcod5.DWM", 83, new[] { Head(83, 75) }.Concat(MotorCodes.Select(m => new Record().U16(m.Index).Str(m.Code, 3)
                .Str(m.Volts, 25).Str(m.Supply, 15).Str(m.Start, 15).Str(m.Dol, 15).F32(m.Cos).U16(m.Poles).U16(0))));

            // A single all-zero record; Draw6 gets no version.
            Write(dir, "Draw6.DWM", 83, new[] { new Record().Zeros(83) });

            // The compressor index fills five id fields, two at the start and three after the
            // motor-code bytes, so its crate5 entry, technical rows and accessory rows are all
            // found by that index.
            Write(dir, "comp5.DWM", 269, new[] { Head(269, 67) }.Concat(Compressors.Select(c => new Record()
                .U16(c.Index).U16(c.Index).Str(c.Name, 30).U8(0).I16(c.Family).I16(c.Refrigerant).I16(c.Supply)
                .Bytes20(c.Mc).U16(c.Index).U16(c.Index).U16(c.Index).F32(c.MinCond).F32(c.MaxEvap).F32(0)
                .U16(0).U16(0).U16(0).U16(c.Id66).U16(c.Id33).Str("", 40).U16(c.AppRange).U8(c.PressMode)
                .Str("", 35).Str("", 100).U8(0).U8(0))));

            // crate5 header: 4 zeros, Version as a Double, 630 zeros, 4 + 8 + 630 = 642.
            Write(dir, "crate5.DWM", 642, new[] { new Record().Zeros(4).F64(Version).Zeros(630) }.Concat(Performance.Select(PerformanceRecord)));

            // After an all-zero header, each row is the crate5 index, the control kind and 40
            // Doubles (8 speeds and 4 × 8 factors): 2 + 2 + 40 × 8 = 324 bytes.
            Write(dir, "rpmdata.DWM", 324, new[] { new Record().Zeros(324), new Record().U16(2).I16(2).F64s(SpeedData, 40), new Record().U16(21).I16(1).F64s(SpeedDataRpm, 40) });

            // One 15-byte record per polygon point (2 + 1 + 2 + 4 + 4 + 2): EnvScroll's 14 numbers
            // become 7 records, each repeating the entry's crate5 index, sequence and control.
            Write(dir, "envdata5.DWM", 15, new[] { Head(15, 5) }.Concat(Envelopes.SelectMany(e => Enumerable.Range(0, e.Points.Length / 2)
                .Select(k => new Record().U16(e.Perf).U8(e.Sequence).I16(0).F32(e.Points[2 * k]).F32(e.Points[2 * k + 1]).U16(e.Control)))));

            // The five CondMods rows are written once for idUra 2 and once for 20, ten rows after
            // the header; each is 2 + 2 + 4 + 4 + 4 × 8 = 44 bytes.
            Write(dir, "condmod.DWM", 44, new[] { new Record().Zeros(44) }
                .Concat(new[] { 2, 20 }.SelectMany(id => CondMods.Select(m => new Record().U16(id).U16(m.Code).F32(m.Max).F32(m.Min).F64s(m.Terms, 4)))));

            // Controller settings serve only CO2 medium-temperature scroll units.
            Write(dir, "ctrlset.DWM", 26, new[] { new Record().Zeros(26) }
                .Concat(ControllerSettings.Select(c => new Record().U16(20).F64(1).F32(c.Ambient).F32(c.Compressor).F64(c.Fan))));

            // The minimum charge as a Double, the six volumes as Singles: 2 + 8 + 6 × 4 = 34.
            Write(dir, "condSysCh.DWM", 34, new[] { new Record().Zeros(34) }.Concat(SystemCharges.Select(s => new Record().U16(s.Unit)
                .F64(s.Values[0]).F32(s.Values[1]).F32(s.Values[2]).F32(s.Values[3]).F32(s.Values[4]).F32(s.Values[5]).F32(s.Values[6]))));

            // UperIdx points units 11 and 46 at their crate5 condenser entries of the same index;
            // Design is written twice, before the 'D' byte and as the last field.
            Write(dir, "cond5.DWM", 267, new[] { Head(267, 52) }.Concat(Units.Select(u => new Record()
                .U16(u.Index).Str(u.Name, 25).U8(0).I16(u.Family).U16(u.Comp).Bytes20(u.Mc).F32(u.MaxCond).F32(u.MinEvap)
                .U16(u.IdUra).U16(0).U16(0).U16(0).Str("", 40).U16(0).U8(0).F32(u.GasCoolerGauge).U16(0).Str("-10/32", 35)
                .U8(u.Design).U8('D').U8(u.CuType).F32(u.ReceiverP).Str("", 100).U8(0).U16(u.UperIdx).F32(u.SwitchPoint).U8(u.Design))));

            // alcokorr5 and obbemexMod carry only a header, with Version at offsets 5 and 58.
            Write(dir, "alcokorr5.DWM", 261, new[] { Head(261, 5) });
            Write(dir, "obbemexMod.DWM", 257, new[] { Head(257, 58) });

            // No version header here: four zero bytes, then each header as index, kind byte and id
            // type 'C'.
            Write(dir, "header25.DWM", 4, new[] { new Record().Zeros(4) }.Concat(TechHeaders.Select(h => new Record().U16(h.Index).U8(h.Kind).U8('C'))));
            // 2 + 2 + 65 + 4 = 73 bytes per row, so Head(73, 69) leaves no bytes after the
            // version; the trailing Single is 1.0 on every row.
            Write(dir, "compTech5.DWM", 73, new[] { Head(73, 69) }.Concat(CompressorTech.Select(t => new Record().U16(t.Id).U16(t.Header).Str(t.Value, 65).F32(1.0))));
            // Same layout with a 35-byte value: 2 + 2 + 35 + 4 = 43.
            Write(dir, "condTech5.DWM", 43, new[] { Head(43, 39) }.Concat(UnitTech.Select(t => new Record().U16(t.Id).U16(t.Header).Str(t.Value, 35).F32(1.0))));
            // 2 + 2 + 2 + 1 + 1 = 8 bytes; in this data the product byte is 'R' on compressor rows
            // and 'U' on unit rows.
            Write(dir, "access5.DWM", 8, new[] { new Record().Zeros(8) }.Concat(Accessories.Select(a => new Record().U16(a.Id).U16(a.Header).U16(a.Quantity).U8(a.Product).U8(a.OptInc))));
            Write(dir, "alcotech.DWM", 133, new[] { Head(133, 129) });

            // bomdata, dayNight and alcoadafit get no records, so Write creates empty files and
            // reports 0 records.
            Write(dir, "bomdata.DWM", 72, new Record[0]);
            Write(dir, "dayNight.dat", 174, new Record[0]);
            Write(dir, "alcoadafit.DWM", 92, new Record[0]);

            // One text file per refrigerant, named after it, so R404A.REF matches the name written
            // into header5.
            foreach (var fluid in Fluids)
            {
                File.WriteAllText(Path.Combine(dir, fluid.Name + ".REF"), fluid.Constants);
            }
        }

        /// <summary>
        /// The fields add up to 642 bytes: index and a zero, displacement twice, the seven limits
        /// as Doubles, type, subtype, a zero Single, validity byte, six slots of ten Doubles, six
        /// I16 flags, speed, superheat, subcooling, Hz, status, six slot types and a 34-byte tail.
        /// </summary>
        private static Record PerformanceRecord((int Index, int Type, int SubType, double Disp, double[] Limits, int Valid, double[][] Coeffs, int Speed, int Hz, int[] Slots, double Superheat, double Subcooling, int Status) p)
        {
            var r = new Record().U16(p.Index).I16(0).F64(p.Disp).F64(p.Disp);
            foreach (var limit in p.Limits)
            {
                r.F64(limit);
            }
            r.U8(p.Type).I16(p.SubType).F32(0).U8(p.Valid);
            for (int k = 0; k < 6; k++)
            {
                // Slots past the entry's own sets get null; entry 4 (CapEvi) is the only one that
                // fills all six.
                r.F64s(k < p.Coeffs.Length ? p.Coeffs[k] : null, 10);
            }
            for (int k = 0; k < 6; k++)
            {
                // 1 where a set was written: four for most compressors, six for entry 4, three for
                // condenser entries 11 and 46, none for tandem entry 40.
                r.I16(k < p.Coeffs.Length ? 1 : 0);
            }
            r.U16(p.Speed).I16(0).F32(p.Superheat).F32(p.Subcooling).I16(p.Hz).I16(p.Status);
            // Six envelope-type slots, zero-padded: entry 1's {1, 2} writes 1, 2, 0, 0, 0, 0.
            // After them the minimum superheat (3 K) and risk zone (6 K) are written only when the
            // max power limit is positive, so condenser entries 11 and 46, whose limits are all
            // zero, get 0 for both.
            for (int k = 0; k < 6; k++)
            {
                r.U16(k < p.Slots.Length ? p.Slots[k] : 0);
            }
            // Unit bytes 0 (SI), gFactor, spare1, minimum superheat 3 K, gFactor2, its risk zone 6 K.
            return r.Zeros(6).F32(0).F64(0).F64(p.Limits[0] > 0 ? 3 : 0).F32(0).F64(p.Limits[0] > 0 ? 6 : 0);
        }

        /// <summary>A header record: zeros with the version as a Single at offset.</summary>
        private static Record Head(int length, int offset)
        {
            // Head(89, 81) gives 81 zeros, the 4-byte version and 89 - 81 - 4 = 4 zeros; length -
            // offset must be at least 4.
            return new Record().Zeros(offset).F32(Version).Zeros(length - offset - 4);
        }

        /// <summary>The 20 motor-code index bytes, unused slots 0.</summary>
        private static Record Bytes20(this Record r, int[] codes)
        {
            // Writes the codes in order and zero-fills to 20 bytes: {1, 4} becomes 1, 4 and
            // eighteen zeros; codes past the twentieth are dropped.
            for (int k = 0; k < 20; k++)
            {
                r.U8(k < codes.Length ? codes[k] : 0);
            }
            return r;
        }

        /// <summary>
        /// Renders every record at the file's record length and joins them into one byte array; the
        /// printed count is total bytes over record length, so motcod5 prints 6 (the header plus
        /// five codes).
        /// </summary>
        private static void Write(string dir, string name, int recordLength, IEnumerable<Record> records)
        {
            var bytes = records.SelectMany(r => r.Bytes(recordLength)).ToArray();
            File.WriteAllBytes(Path.Combine(dir, name), bytes);
            Console.WriteLine($"{name,-16} {bytes.Length / recordLength,3} records");
        }

        /// <summary>
        /// CallerFilePath supplies this source file's path at build time, so going two folders up
        /// and into src/SelectLib/Data lands in the repository tree whatever the working directory.
        /// </summary>
        private static string DataFolder([CallerFilePath] string source = "")
        {
            return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(source), "..", "..", "src", "SelectLib", "Data"));
        }
    }
}
