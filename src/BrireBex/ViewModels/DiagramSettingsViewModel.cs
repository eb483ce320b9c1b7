/*
 * Stores the temperatures and pressures for the refrigeration cycle diagram as plain settable
 * values. There is no logic in the class.
 */
using BrireBex.SelectObjects;

namespace BrireBex.ViewModels
{
    class DiagramSettingsViewModel : ViewModelBase
    {

        #region Properties

   

        /// <summary>
        /// Every property is a non-nullable double, so any value that is never set reads as 0.
        /// </summary>
        public double OutletVapourTemperature { get; set; }

        public double IntermediateDewPointSuctionTemp { get; set; }

        public double IntermediateSuctionPressure { get; set; }

        public double HeatExchangerOutletLiquidTemp { get; set; }

        public double DiagramFlashTankTemp { get; set; }

        public double DiagramFlashTankPressure { get; set; }

        public double ValveInletLiquidTemp { get; set; }

        public double DischargePressure { get; set; }

        public double SuctionPressure { get; set; }

        public double Subcooling { get; set; }

        public double UsefulSuperheat { get; set; }


        #endregion
    }
}
