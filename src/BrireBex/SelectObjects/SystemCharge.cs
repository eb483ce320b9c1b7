/*
 * Holds a minimum charge and six volumes (FreeVolumeLPS, FreeVolumeHPS, condenser, condensing
 * line, liquid line, receiver) as get-only values set once by the constructor.
 */
namespace BrireBex.SelectObjects
{
    public class SystemCharge
    {
        /// <summary>
        /// Arguments are stored exactly as given, with no conversion or validation, so zero or
        /// negative values pass through unchanged.
        /// </summary>
        public SystemCharge(double minCharge, double freeVolumeLPS, double freeVolumeHPS, double condenserVolume, double condensingLineVolume, double liquidLineVolume, double receiverVolume)
        {
            MinCharge = minCharge;
            FreeVolumeLPS = freeVolumeLPS;
            FreeVolumeHPS = freeVolumeHPS;
            CondenserVolume = condenserVolume;
            CondensingLineVolume = condensingLineVolume;
            LiquidLineVolume = liquidLineVolume;
            ReceiverVolume = receiverVolume;
        }

        public double MinCharge { get; }

        public double FreeVolumeLPS { get; }

        public double FreeVolumeHPS { get; }

        public double CondenserVolume { get; }

        public double CondensingLineVolume { get; }

        public double LiquidLineVolume { get; }

        public double ReceiverVolume { get; }
    }
}
