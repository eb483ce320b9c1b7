/*
 * Translates internal calculation error codes into the API's public error codes. It also fills
 * error arrays with a single code.
 */
using BrireBex.SelectObjects;

namespace SelectLib
{
    static class ApiErrorHandling
    {
        /// <summary>
        /// Writes the same code into every cell of the caller's 2D array. An array with a zero
        /// dimension is left untouched.
        /// </summary>
        internal static void SetErrorCode(int errorCode, ref int[,] errorCodes)
        {
            for (int row = 0; row < errorCodes.GetLength(0); row++)
            {
                for (int col = 0; col < errorCodes.GetLength(1); col++)
                {
                    errorCodes[row, col] = errorCode;
                }
            }
        }

        /// <summary>
        /// Casts the enum to its integer value before filling.
        /// </summary>
        internal static void SetErrorCode(ErrorCode errorCode, ref int[,] errorCodes) => SetErrorCode((int)errorCode, ref errorCodes);

        /// <summary>
        /// Several internal codes share one API code. For example, HighCond and HighAmbient both
        /// become CondensingTempTooHigh, and NoApplication and NoEnvelope both become
        /// OutOfApplicationRange.
        /// </summary>
        internal static ApiErrorCode GetApiErrorCode(ErrorCode error)
        {
            switch (error)
            {
                case ErrorCode.HighIterations: return ApiErrorCode.TooManyIterations;
                case ErrorCode.HighDischargeTemp: return ApiErrorCode.DischTempTooHigh;
                case ErrorCode.HighLiquidTemp: return ApiErrorCode.LiquidTempTooHigh;
                case ErrorCode.HighCond:
                case ErrorCode.HighAmbient: return ApiErrorCode.CondensingTempTooHigh;
                case ErrorCode.HighPower: return ApiErrorCode.PowerTooHigh;
                case ErrorCode.HighSuperheat: return ApiErrorCode.SuctionGasSuperheatTooHigh;
                case ErrorCode.HighSpeed: return ApiErrorCode.SpeedTooHigh;
                case ErrorCode.HighSubcooling: return ApiErrorCode.LiquidSubcoolingTooHigh;
                case ErrorCode.HighEvap:
                case ErrorCode.LowEvap: return ApiErrorCode.EvapPressureOutOfRange;
                case ErrorCode.LowCondRating: return ApiErrorCode.CondenserRatingTooLow;
                case ErrorCode.LowCond:
                case ErrorCode.LowAmbient: return ApiErrorCode.LowCond;
                case ErrorCode.LowDischargePressure: return ApiErrorCode.DischPressureTooLowOrDataUnavailable;
                case ErrorCode.LowLiquidTemp: return ApiErrorCode.LiquidTempOrSubcoolingTooLow;
                case ErrorCode.LowLoading: return ApiErrorCode.LoadTooLow;
                case ErrorCode.LowPressureDiff: return ApiErrorCode.NegativePressureDifference;
                case ErrorCode.LowSpeed: return ApiErrorCode.SpeedTooLow;
                case ErrorCode.LowSuperheat: return ApiErrorCode.SuperheatTooLow;
                case ErrorCode.LowSuperheatRiskZone: return ApiErrorCode.LowSuctionGasSuperheatRiskZone;
                case ErrorCode.NoData: return ApiErrorCode.CouldNotOpenDatabase;
                case ErrorCode.NoApplication:
                case ErrorCode.NoEnvelope: return ApiErrorCode.OutOfApplicationRange;
                case ErrorCode.NeedsFan: return ApiErrorCode.ReducedSuperheatOrAdditionalCoolingRequired;
                case ErrorCode.SystemLessSetup: return ApiErrorCode.EVISystemLessSetup;
                case ErrorCode.IntermediatePressValueNotAllowed: return ApiErrorCode.IntermediatePressValueNotAllowed;
                case ErrorCode.IntermediatePressValueNotAllowedInjMf: return ApiErrorCode.IntermediatePressValueNotAllowedInjMf;
                case ErrorCode.MaximumIntermediatePressInUse: return ApiErrorCode.MaximumIntermediatePressInUse;
                case ErrorCode.IncompatibleMultiStageCycle: return ApiErrorCode.IncompatibleMultiStageCycle;
                case ErrorCode.FlashTankPressureOutOfRange: return ApiErrorCode.FlashTankPressureOutOfRange;
                // Any unlisted code is judged by its numeric value. For example, a value of 3
                // becomes NoError, while 12 becomes CouldNotOpenDatabase.
                default: return (int)error < 10 ? ApiErrorCode.NoError : ApiErrorCode.CouldNotOpenDatabase;
            }
        }
    }
}
