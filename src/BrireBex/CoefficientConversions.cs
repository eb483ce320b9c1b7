/*
 * Re-expresses sets of 20 polynomial coefficients between two unit systems: temperature in degrees
 * Fahrenheit versus Celsius and, when isTL is set, a second variable in psi versus bar.
 * convertToSI and convertToImperial can first permute the array with shiftToEnglishOrder.
 * buildARICoefficients then splits it into four groups of up to ten coefficients, and each group
 * is read as a cubic in two variables. convertFtoC or convertCtoF re-expands each group under the
 * change of variable, and each result goes back to the index it was read from. The output
 * therefore keeps the permuted order, and an array whose length is not 20 comes back as zeros.
 */
using SelectConfiguration;
using System;

namespace BrireBex
{
    internal static class CoefficientConversions
    {

        //[0]k1  [1]k2  [2]k3  [3]k7  [4]k5  [5]k9  [6]k14 [7] k12  [8] k15  [9] k17  
        //[0]k4  [1]k6  [2]k8  [3]k13 [4]k11 [5]k16 [6] k10  [7] k18 [8] k19  [9] k20
        //[0]k21 [1]k22 [2]k23
        //[0]k24

        /// <summary>
        /// Coefficients for both unit systems are organized in the same order
        /// This converts Imperial to SI
        /// </summary>
        /// <param name="coefficients"></param>
        /// <returns></returns>
        public static Double[] convertToSI(Double[] coefficients, Boolean isTL, Boolean useEnglishOrder = true)
        {
            // The array is sized to the input but filled only when the length is 20, so any other
            // length returns zeros of that length. A null input throws NullReferenceException when
            // .Length is read.
            Double[] convCoefficients = new Double[coefficients.Length];

            if (coefficients.Length == 20)
            {
                //Shift coefficients to English order to maintain consistency
                coefficients = useEnglishOrder ? shiftToEnglishOrder(coefficients) : coefficients;

                // Every group is converted as ten slots, but group 1 fills only six, group 2 three
                // and group 3 one. The unused slots are zero and add nothing to the expansion. For
                // example, with isTL the group {a, b, c} becomes {a + 32·b, 1.8·b, 14.5038·c}, and
                // the single slot of coeffs_k24 passes through unchanged in both branches.
                Double[] coeffs_k1k2k3 = convertFtoC(buildARICoefficients(0, coefficients), isTL);
                Double[] coeffs_k4k5k6 = convertFtoC(buildARICoefficients(1, coefficients), isTL);
                Double[] coeffs_k7k8k9k10 = convertFtoC(buildARICoefficients(2, coefficients), isTL);
                Double[] coeffs_k24 = convertFtoC(buildARICoefficients(3, coefficients), isTL);

                // Each output index takes the converted value from the group slot it was read
                // from; for example, index 7 was read into group 0 slot 3 and returns from
                // coeffs_k1k2k3[3]. This scatter is the exact inverse of the gather, so no index
                // is skipped or written twice.
                convCoefficients[0] = coeffs_k1k2k3[0];
                convCoefficients[1] = coeffs_k1k2k3[1];
                convCoefficients[2] = coeffs_k1k2k3[2];
                convCoefficients[3] = coeffs_k4k5k6[0];
                convCoefficients[4] = coeffs_k1k2k3[4];
                convCoefficients[5] = coeffs_k4k5k6[1];
                convCoefficients[6] = coeffs_k4k5k6[2];
                convCoefficients[7] = coeffs_k1k2k3[3];
                convCoefficients[8] = coeffs_k1k2k3[5];
                convCoefficients[9] = coeffs_k7k8k9k10[0];
                convCoefficients[10] = coeffs_k4k5k6[4];
                convCoefficients[11] = coeffs_k1k2k3[7];
                convCoefficients[12] = coeffs_k4k5k6[3];
                convCoefficients[13] = coeffs_k1k2k3[6];
                convCoefficients[14] = coeffs_k1k2k3[8];
                convCoefficients[15] = coeffs_k4k5k6[5];
                convCoefficients[16] = coeffs_k1k2k3[9];
                convCoefficients[17] = coeffs_k7k8k9k10[1];
                convCoefficients[18] = coeffs_k7k8k9k10[2];
                convCoefficients[19] = coeffs_k24[0];
            }
            return convCoefficients;
        }


        /// <summary>
        /// Does the same work as convertToSI but calls convertCtoF, with identical gather and
        /// scatter of indexes, so a change to the mapping must be made in both methods and in
        /// buildARICoefficients. With useEnglishOrder true, the permutation is applied to every
        /// 20-element input, whatever order it is already in.
        /// </summary>
        public static Double[] convertToImperial(Double[] coefficients, Boolean isTL, Boolean useEnglishOrder = true)
        {
            Double[] convCoefficients = new Double[coefficients.Length];

            if (coefficients.Length == 20)
            {
                //Shift coefficients to English order to maintain consistency
                coefficients = useEnglishOrder ? shiftToEnglishOrder(coefficients) : coefficients;

                Double[] coeffs_k1k2k3 = convertCtoF(buildARICoefficients(0, coefficients), isTL);
                Double[] coeffs_k4k5k6 = convertCtoF(buildARICoefficients(1, coefficients), isTL);
                Double[] coeffs_k7k8k9k10 = convertCtoF(buildARICoefficients(2, coefficients), isTL);
                Double[] coeffs_k24 = convertCtoF(buildARICoefficients(3, coefficients), isTL);

                convCoefficients[0] = coeffs_k1k2k3[0];
                convCoefficients[1] = coeffs_k1k2k3[1];
                convCoefficients[2] = coeffs_k1k2k3[2];
                convCoefficients[3] = coeffs_k4k5k6[0];
                convCoefficients[4] = coeffs_k1k2k3[4];
                convCoefficients[5] = coeffs_k4k5k6[1];
                convCoefficients[6] = coeffs_k4k5k6[2];
                convCoefficients[7] = coeffs_k1k2k3[3];
                convCoefficients[8] = coeffs_k1k2k3[5];
                convCoefficients[9] = coeffs_k7k8k9k10[0];
                convCoefficients[10] = coeffs_k4k5k6[4];
                convCoefficients[11] = coeffs_k1k2k3[7];
                convCoefficients[12] = coeffs_k4k5k6[3];
                convCoefficients[13] = coeffs_k1k2k3[6];
                convCoefficients[14] = coeffs_k1k2k3[8];
                convCoefficients[15] = coeffs_k4k5k6[5];
                convCoefficients[16] = coeffs_k1k2k3[9];
                convCoefficients[17] = coeffs_k7k8k9k10[1];
                convCoefficients[18] = coeffs_k7k8k9k10[2];
                convCoefficients[19] = coeffs_k24[0];
            }
            return convCoefficients;
        }


        /// <summary>
        /// Builds a new array in which position i holds input[shiftIndexes[i]], e.g. output[3] =
        /// input[10] and output[7] = input[3]. shiftIndexes holds each of 0 to 19 exactly once, so
        /// nothing is dropped or repeated. The permutation is not its own inverse: index 3 reads
        /// 10, but index 10 reads 14. Any other length returns the same reference unchanged.
        /// </summary>
        public static Double[] shiftToEnglishOrder(Double[] _coefficients)
        {
            if (_coefficients.Length == 20)
            {
                //[0]k1  [1]k2  [2]k3  [3]k7  [4]k5  [5]k9  [6]k14 [7]  k12  [8]  k15  [9]  k17  
                //[0]k4  [1]k6  [2]k8  [3]k13 [4]k11 [5]k16 [6]  k10  [7] k18  [8] k19  [9] k20
                //[0]k21 [1]k22 [2]k23
                //[0]k24
                Int32[] shiftIndexes = new Int32[20] { 0, 1, 2, 10, 4, 11, 12, 3, 5, 16, 14, 7, 13, 6, 8, 15, 9, 17, 18, 19 };
                // A separate array is needed because permuting in place would overwrite entries
                // that later indexes still read: slot 3 would be replaced before slot 7 reads
                // input[3].
                Double[] orderedCoefs = new Double[20];

                for (int i = 0; i < _coefficients.Length; i++)
                {
                    orderedCoefs[i] = _coefficients[shiftIndexes[i]];//Every coefficient can be shifted according to its number descripted in the array shiftIndexes
                }
                _coefficients = orderedCoefs;
            }
            return _coefficients;
        }


        /// <summary>
        /// Organizes the 20 coefficients into groups of at most ten, selected by degree
        /// </summary>
        /// <param name="degree"></param>
        /// <param name="_coefficients"></param>
        /// <returns></returns>
        private static Double[] buildARICoefficients(Int32 degree, Double[] _coefficients)
        {
            // Slot order is what the conversions depend on: slot 0 is the constant, 1 and 2 are
            // the x and y terms, 3 to 5 are x², xy and y², and 6 to 9 are x³, x²y, xy² and y³.
            // Unused slots keep their default zero, which drops those terms. A degree outside 0 to
            // 3 returns ten zeros, and an input shorter than the highest index read throws
            // IndexOutOfRangeException.
            Double[] returnValue = new Double[10];
            //k1, k2, K3, K7, k5, k9, k14, k12, k15, k17
            if (degree == 0)
            {
                returnValue[0] = _coefficients[0]; //k1
                returnValue[1] = _coefficients[1]; //k2
                returnValue[2] = _coefficients[2]; //k3
                returnValue[3] = _coefficients[7]; //k7
                returnValue[4] = _coefficients[4]; //k5
                returnValue[5] = _coefficients[8]; //k9
                returnValue[6] = _coefficients[13];//k14
                returnValue[7] = _coefficients[11];//k12
                returnValue[8] = _coefficients[14];//k15
                returnValue[9] = _coefficients[16];//k17
            }
            //k4, k6, k8, k13, K11, k16
            else if (degree == 1)
            {
                returnValue[0] = _coefficients[3]; //k4
                returnValue[1] = _coefficients[5]; //k6
                returnValue[2] = _coefficients[6]; //k8
                returnValue[3] = _coefficients[12];//k13
                returnValue[4] = _coefficients[10];//k11
                returnValue[5] = _coefficients[15];//k16
            }
            else if (degree == 2)
            {
                returnValue[0] = _coefficients[9];
                returnValue[1] = _coefficients[17];
                returnValue[2] = _coefficients[18];
            }
            else if (degree == 3)
            {
                returnValue[0] = _coefficients[19];
            }

            return returnValue;
        }

        //These functions return a new array without holding reference to the original array
        private static Double[] convertCtoF(Double[] coeffs_ARI, Boolean isTL)
        {
            // Undoes convertFtoC by substituting x' = 5/9·x − 160/9, written below as 320/18, into
            // the cubic. With isTL only x is shifted and y is multiplied by barPerPsi once per
            // power; otherwise both x and y are shifted. Example: a lone x coefficient of 1 gives
            // constant −160/9 ≈ −17.78 and x coefficient 5/9, so 50 becomes 5/9·50 − 17.78 = 10.
            Double[] coeffs_Serep = new Double[10];
            if (isTL)
            {
                Double barPerPsi = 0.06894757293;

                // The powers of the shift appear as products: 25600/81 is (160/9)², and
                // 32·32·32·125/729 is (160/9)³.
                coeffs_Serep[0] = coeffs_ARI[0] - (coeffs_ARI[1] * 160.0 / 9.0) + (coeffs_ARI[3] * 25600.0 / 81.0) - (coeffs_ARI[6] * 32.0 * 32.0 * 32.0 * 125.0 / 729.0);
                coeffs_Serep[1] = (coeffs_ARI[1] * 5.0 / 9.0) - (coeffs_ARI[3] * 64.0 * 25.0 / 81.0) + (coeffs_ARI[6] * 3.0 * 32.0 * 32.0 * 125.0 / 729.0);
                coeffs_Serep[2] = barPerPsi * (coeffs_ARI[2] - (coeffs_ARI[4] * 160.0 / 9.0) + (coeffs_ARI[7] * 32.0 * 32.0 * 25.0 / 81.0));
                coeffs_Serep[3] = (coeffs_ARI[3] * 25.0 / 81.0) - (coeffs_ARI[6] * 96.0 * 125.0 / 729.0);
                coeffs_Serep[4] = barPerPsi * ((coeffs_ARI[4] * 5.0 / 9.0) - (coeffs_ARI[7] * 64.0 * 25.0 / 81.0));
                // Slots 5 and 8 hold y² terms, so they take barPerPsi twice, and slot 9 holds y³,
                // so it takes it three times.
                coeffs_Serep[5] = barPerPsi * barPerPsi * (coeffs_ARI[5] - (coeffs_ARI[8] * 160.0 / 9.0));
                coeffs_Serep[6] = (coeffs_ARI[6] * 5.0 / 9.0 * 5.0 / 9.0 * 5.0 / 9.0);
                coeffs_Serep[7] = barPerPsi * (coeffs_ARI[7] * 5.0 / 9.0 * 5.0 / 9.0);
                coeffs_Serep[8] = (coeffs_ARI[8] * 5.0 / 9.0) * (barPerPsi * barPerPsi);
                coeffs_Serep[9] = (coeffs_ARI[9]) * (barPerPsi * barPerPsi * barPerPsi);
            }
            else
            {
                //k1
                coeffs_Serep[0] = coeffs_ARI[0] + ((320.0 / 18.0) * ((-coeffs_ARI[1]) + (-coeffs_ARI[2])
                                     + (320.0 / 18.0) * ((coeffs_ARI[3]) + (coeffs_ARI[4]) + (coeffs_ARI[5])
                                     - (320.0 / 18.0) * ((coeffs_ARI[6]) + (coeffs_ARI[7]) + (coeffs_ARI[8]) + (coeffs_ARI[9])))));
                //k2
                coeffs_Serep[1] = ((5.0 / 9.0) * ((coeffs_ARI[1]) + (320.0 / 18.0) * ((-2 * coeffs_ARI[3]) + (-coeffs_ARI[4])
                                     + (320.0 / 18.0) * (3 * coeffs_ARI[6] + 2 * coeffs_ARI[7] + coeffs_ARI[8]))));
                //k3
                coeffs_Serep[2] = (5.0 / 9.0) * ((coeffs_ARI[2]) + (320.0 / 18.0) * (-coeffs_ARI[4] + (2 * -coeffs_ARI[5]))
                                     + 320.0 * 320.0 / (18.0 * 18.0) * (coeffs_ARI[7] + 2 * coeffs_ARI[8] + 3 * coeffs_ARI[9]));
                // Quadratic slots take (5/9)² = 25/81 and subtract, at one factor of 160/9, the
                // cubic terms that feed them; for example, x² gets 3·c6 from x³ and c7 from x²y,
                // while the cubic slots below need only the scale (5/9)³ = 125/729.
                coeffs_Serep[3] = ((25.0 / 81.0) * (coeffs_ARI[3] - (320.0 / 18.0) * (3 * coeffs_ARI[6] + coeffs_ARI[7])));
                coeffs_Serep[4] = ((25.0 / 81.0) * (coeffs_ARI[4] - 2 * (320.0 / 18.0) * (coeffs_ARI[7] + coeffs_ARI[8])));
                coeffs_Serep[5] = ((25.0 / 81.0) * (coeffs_ARI[5] - (320.0 / 18.0) * (coeffs_ARI[8] + 3 * coeffs_ARI[9])));
                coeffs_Serep[6] = (125.0 / 729.0) * coeffs_ARI[6];
                coeffs_Serep[7] = (125.0 / 729.0) * coeffs_ARI[7];
                coeffs_Serep[8] = (125.0 / 729.0) * coeffs_ARI[8];
                coeffs_Serep[9] = (125.0 / 729.0) * coeffs_ARI[9];
            }
            return coeffs_Serep;
        }

        private static Double[] convertFtoC(Double[] coeffs_ARI, Boolean isTL)
        {
            // Substitutes x = 32 + 9/5·x' into the Fahrenheit cubic and collects powers of x'.
            // With isTL only x is shifted and y is multiplied by psiPerBar once per power, so the
            // result expects y in bar; the other branch shifts both x and y. Example: a cubic that
            // is just x becomes 32 + 1.8·x', so 10 gives 50.
            Double[] coeffs_NIST = new Double[10];
            if (isTL)
            {
                // This is the reciprocal of barPerPsi in convertCtoF, so the two isTL branches
                // undo each other's pressure scaling up to floating-point rounding.
                Double psiPerBar = 14.503773773375084; //1/0.06894757293
                //theta_tl * theta_tl =  210.363852486823 

                coeffs_NIST[0] = coeffs_ARI[0] + coeffs_ARI[1] * 32.0 + coeffs_ARI[3] * 32.0 * 32.0 + coeffs_ARI[6] * 32.0 * 32.0 * 32.0;
                // Slot 1 is the x-derivative of the cubic at x = 32, times 9/5: c1 + 2·32·c3 +
                // 3·32²·c6.
                coeffs_NIST[1] = coeffs_ARI[1] * 9.0 / 5.0 + coeffs_ARI[3] * 2.0 * 9.0 / 5.0 * 32.0 + coeffs_ARI[6] * 9.0 / 5.0 * 3.0 * 32.0 * 32.0;
                coeffs_NIST[2] = coeffs_ARI[2] * psiPerBar + coeffs_ARI[4] * 32.0 * psiPerBar + coeffs_ARI[7] * 32.0 * 32.0 * psiPerBar;
                coeffs_NIST[3] = coeffs_ARI[3] * (9.0 / 5.0 * 9.0 / 5.0) + coeffs_ARI[6] * 3.0 * 32.0 * (9.0 / 5.0 * 9.0 / 5.0);
                coeffs_NIST[4] = coeffs_ARI[4] * (9.0 / 5.0) * psiPerBar + coeffs_ARI[7] * 2.0 * (9.0 / 5.0) * 32.0 * psiPerBar;
                coeffs_NIST[5] = coeffs_ARI[5] * psiPerBar * psiPerBar + coeffs_ARI[8] * psiPerBar * psiPerBar * 32.0;
                coeffs_NIST[6] = coeffs_ARI[6] * (9.0 / 5.0) * (9.0 / 5.0) * (9.0 / 5.0);
                coeffs_NIST[7] = coeffs_ARI[7] * (9.0 / 5.0) * (9.0 / 5.0) * psiPerBar;
                coeffs_NIST[8] = coeffs_ARI[8] * (9.0 / 5.0) * psiPerBar * psiPerBar;
                coeffs_NIST[9] = coeffs_ARI[9] * (psiPerBar * psiPerBar * psiPerBar);
            }
            else
            {
                //k1
                coeffs_NIST[0] = coeffs_ARI[0] + 32.0 * (coeffs_ARI[1] + coeffs_ARI[2]) +
                                    32.0 * 32.0 * (coeffs_ARI[3] + coeffs_ARI[4] + coeffs_ARI[5]) +
                                    (32.0 * 32.0) * (coeffs_ARI[6] + coeffs_ARI[7] + coeffs_ARI[8] + coeffs_ARI[9]) * 32.0;
                //k2
                coeffs_NIST[1] = (9.0 / 5.0) * ((coeffs_ARI[1]) + (coeffs_ARI[3] * 2.0 * 32.0) + coeffs_ARI[4] * 32.0 +
                                                coeffs_ARI[6] * 3.0 * 32.0 * 32.0 + coeffs_ARI[7] * 2.0 * 32.0 * 32.0 +
                                                32.0 * 32.0 * coeffs_ARI[8]);
                //k3
                coeffs_NIST[2] = (9.0 / 5.0) * ((coeffs_ARI[2]) + coeffs_ARI[4] * 32.0 + coeffs_ARI[5] * 32.0 * 2.0 +
                                                coeffs_ARI[7] * 32.0 * 32.0 + coeffs_ARI[8] * 32.0 * 32.0 * 2.0 +
                                                3.0 * coeffs_ARI[9] * 32.0 * 32.0);
                //k4
                coeffs_NIST[3] = (9.0 / 5.0) * (9.0 / 5.0) * ((coeffs_ARI[3]) + coeffs_ARI[6] * 32.0 * 3.0 + coeffs_ARI[7] * 32.0);
                //k5
                coeffs_NIST[4] = (9.0 / 5.0) * (9.0 / 5.0) * ((coeffs_ARI[4]) + coeffs_ARI[7] * 2.0 * 32.0 + coeffs_ARI[8] * 2.0 * 32.0);
                //k6
                coeffs_NIST[5] = (9.0 / 5.0) * (9.0 / 5.0) * ((coeffs_ARI[5]) + coeffs_ARI[8] * 32.0 + coeffs_ARI[9] * 3.0 * 32.0);
                //k7
                coeffs_NIST[6] = (9.0 / 5.0) * (9.0 / 5.0) * (9.0 / 5.0) * (coeffs_ARI[6]);
                //k8
                coeffs_NIST[7] = (9.0 / 5.0) * (9.0 / 5.0) * (9.0 / 5.0) * coeffs_ARI[7];
                //k9
                coeffs_NIST[8] = (9.0 / 5.0) * (9.0 / 5.0) * (9.0 / 5.0) * coeffs_ARI[8];
                //k10
                coeffs_NIST[9] = (9.0 / 5.0) * (9.0 / 5.0) * (9.0 / 5.0) * coeffs_ARI[9];
            }
            return coeffs_NIST;
        }

    }
}
