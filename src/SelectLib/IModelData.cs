using System;
using System.Runtime.InteropServices;

namespace SelectLib
{
    /// <summary>
    /// Data of selected model for given conditions.
    /// </summary>
    [Guid("F8F77FA2-B6E2-4497-A2E1-33E671B53A6C")]
    [ComVisible(true)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IModelData
    {
        /// <summary>
        /// Cooling capacity
        /// </summary>
        [DispId(1610743808)]
        double Capacity { get; }

        /// <summary>
        /// Power input value
        /// </summary>
        [DispId(1610743809)]
        double Power { get; }

        /// <summary>
        /// Operating currents
        /// </summary>
        [DispId(1610743810)]
        double Current { get; }

        /// <summary>
        /// Mass flow
        /// </summary>
        [DispId(1610743811)]
        double MassFlow { get; }

        /// <summary>
        /// Heat rejection
        /// </summary>
        [DispId(1610743812)]
        double HeatRejection { get; }

        /// <summary>
        /// Heat capacity
        /// </summary>
        [DispId(1610743813)]
        double HeatingCapacity { get; }

        /// <summary>
        /// Displacement
        /// </summary>
        [DispId(1610743814)]
        double Displacement { get; }

        /// <summary>
        /// Optimized discharge pressure
        /// </summary>
        [DispId(1610743815)]
        double OptimizedDischargePressure { get; }

        /// <summary>
        /// Liquid injection Mass Flow
        /// </summary>
        [DispId(1610743823)]
        double MassFlowLiquidInj { get; }

        /// <summary>
        /// Bypass mass flow 
        /// </summary>
        [DispId(1610743830)]
        double MassflowBypass { get; }


        // for HPV3.5 added discharge temp
        [DispId(1610743822)]
        double DischargeTemp { get; }


        // for CCD API added condensing temp
        [DispId(1610743816)]
        double CondensingTemperature { get; }

        /// <summary>
        /// DispIds in this interface are fixed numbers and are not in declaration order. 1610743817
        /// to 1610743821 must stay with these five EVIPerf members.
        /// </summary>
        [DispId(1610743817)]
        double EVIPerfInjectionMassflow { get; }

        [DispId(1610743818)]
        double EVIPerfIntermediateDewTemp { get; }

        [DispId(1610743819)]
        double EVIPerfIntermediatePressure { get; }

        [DispId(1610743820)]
        double EVIPerfEconomizerLoad { get; }

        [DispId(1610743821)]
        double EVIPerfLiquidTempAtOutlet { get; }

        /// <summary>
        /// Every id from 1610743808 to 1610743830 is already taken, so a new member should use
        /// 1610743831.
        /// </summary>
        [DispId(1610743824)]
        double CondenserOutletTemp { get; }

        /// <summary>
        /// Fixed Speed unit outlet temperature for specified fan speed in API
        /// </summary>
        [DispId(1610743829)]
        double UnitOutletTemp { get; }

        /// <summary>
        /// Condenser Discharge pressure
        /// </summary>
        [DispId(1610743825)]
        double DischargePressure { get; }

        /// <summary>
        /// Return Attribute FanPower
        /// </summary>
        [DispId(1610743826)]
        double FanPower { get; }

        /// <summary>
        /// Return Attribute Fan Speed %
        /// </summary>
        [DispId(1610743827)]
        int FanSpeed { get; }

        /// <summary>
        /// Returns the required speed(in Hz) for the given op point.
        /// </summary>
        [DispId(1610743828)]
        double RequiredSpeedHz { get; }
    }

}
