/*
 * Holds one set of computed performance results, mostly doubles plus an integer fan speed. Code in
 * this assembly writes them through internal setters, and COM clients read them through public
 * getters. Each public getter raises the Accessed event before returning its value, while setters
 * and Clear never raise it. Instances come only from NewModelData because the constructor is
 * private. Clear zeroes results so one instance can be reused between calculations.
 */
using System;
using System.Runtime.InteropServices;

namespace SelectLib
{
    [ComVisible(true), ClassInterface(ClassInterfaceType.None)]
    internal class ModelData : IModelData
    {
        private double _capacity;
        private double _power;
        private double _current;
        private double _massFlow;
        private double _heatReject;
        private double _heatingCapacity;
        private double _optPressure;
        private double _massFlowLiquidInj;
        private double _condenserOutletTemp;
        private double _unitOutletTemp;
        private double _dischPressure;
        private double _dischTemp;
        private double _condTemp;
        private double _eviMassFlow;
        private double _eviDewTemp;
        private double _eviIntPressure;
        private double _eviEconLoad;
        private double _eviOutletLiqTemp;
        private double _displacement;
        private double _fanPower;
        private int _fanSpeed;
        private double _requiredSpeedHz;
        private double _bypassMassflow;

        /// <summary>
        /// Raised on every property read. It is internal, so only code in this assembly can
        /// subscribe, and it stays null until something does.
        /// </summary>
        internal event EventHandler Accessed;

        /// <summary>
        /// Every getter below follows this pattern: notify subscribers first, then read the field.
        /// A handler that assigns Capacity during the event therefore changes the value this same
        /// read returns.
        /// </summary>
        public double Capacity
        {
            get { ModelDataAccessed(); return _capacity; }
            internal set { _capacity = value; }
        }

        public double Power
        {
            get { ModelDataAccessed(); return _power; }
            internal set { _power = value; }
        }

        public double Current
        {
            get { ModelDataAccessed(); return _current; }
            internal set { _current = value; }
        }

        public double MassFlow
        {
            get { ModelDataAccessed(); return _massFlow; }
            internal set { _massFlow = value; }
        }

        public double HeatRejection
        {
            get { ModelDataAccessed(); return _heatReject; }
            internal set { _heatReject = value; }
        }

        public double HeatingCapacity
        {
            get { ModelDataAccessed(); return _heatingCapacity; }
            internal set { _heatingCapacity = value; }
        }

        public double OptimizedDischargePressure
        {
            get { ModelDataAccessed(); return _optPressure; }
            internal set { _optPressure = value; }
        }

        public double MassFlowLiquidInj
        {
            get { ModelDataAccessed(); return _massFlowLiquidInj; }
            internal set { _massFlowLiquidInj = value; }
        }

        public double CondenserOutletTemp
        {
            get { ModelDataAccessed(); return _condenserOutletTemp; }
            internal set { _condenserOutletTemp = value; }
        }

        public double UnitOutletTemp
        {
            get { ModelDataAccessed(); return _unitOutletTemp; }
            internal set { _unitOutletTemp = value; }
        }

        public double DischargePressure
        {
            get { ModelDataAccessed(); return _dischPressure; }
            internal set { _dischPressure = value; }
        }

        public double DischargeTemp
        {
            get { ModelDataAccessed(); return _dischTemp; }
            internal set { _dischTemp = value; }
        }

        public double CondensingTemperature
        {
            get { ModelDataAccessed(); return _condTemp; }
            internal set { _condTemp = value; }
        }

        public double EVIPerfInjectionMassflow
        {
            get { ModelDataAccessed(); return _eviMassFlow; }
            internal set { _eviMassFlow = value; }
        }

        public double EVIPerfIntermediateDewTemp
        {
            get { ModelDataAccessed(); return _eviDewTemp; }
            internal set { _eviDewTemp = value; }
        }

        public double EVIPerfIntermediatePressure
        {
            get { ModelDataAccessed(); return _eviIntPressure; }
            internal set { _eviIntPressure = value; }
        }

        public double EVIPerfEconomizerLoad
        {
            get { ModelDataAccessed(); return _eviEconLoad; }
            internal set { _eviEconLoad = value; }
        }

        public double EVIPerfLiquidTempAtOutlet
        {
            get { ModelDataAccessed(); return _eviOutletLiqTemp; }
            internal set { _eviOutletLiqTemp = value; }
        }

        public double Displacement
        {
            get { ModelDataAccessed(); return _displacement; }
            internal set { _displacement = value; }
        }

        public double FanPower
        {
            get { ModelDataAccessed(); return _fanPower; }
            internal set { _fanPower = value; }
        }

        /// <summary>
        /// FanSpeed is the only integer result, so Clear assigns it an integer 0 rather than a
        /// double.
        /// </summary>
        public int FanSpeed
        {
            get { ModelDataAccessed(); return _fanSpeed; }
            internal set { _fanSpeed = value; }
        }

        public double RequiredSpeedHz
        {
            get { ModelDataAccessed(); return _requiredSpeedHz; }
            internal set { _requiredSpeedHz = value; }
        }

        public double MassflowBypass
        {
            get { ModelDataAccessed(); return _bypassMassflow; }
            internal set { _bypassMassflow = value; }
        }


        /// <summary>
        /// The only way to create an instance. Every field starts at its default of 0 and no
        /// handler is attached.
        /// </summary>
        internal static ModelData NewModelData(){
            return new ModelData();
        }

        /// <summary>
        /// Private, so instances cannot be created with new outside this class and must come from
        /// NewModelData.
        /// </summary>
        private ModelData(){
        }

        /// <summary>
        /// The null check skips raising the event when nothing has subscribed, because invoking a
        /// null delegate would throw. Handlers get this object as sender and no data. A handler
        /// that reads any property of the sender calls back into this method and re-enters itself.
        /// </summary>
        private void ModelDataAccessed(){
            if (Accessed != null)
                Accessed(this, EventArgs.Empty);
        }


        /// <summary>
        /// Resets the listed results to zero before an instance is filled again.
        /// </summary>
        internal void Clear()
        {
            // These internal setters do not call ModelDataAccessed, so the reset raises no
            // Accessed events.
            Capacity = 0;
            Power = 0;
            Current = 0;
            MassFlow = 0;
            HeatRejection = 0;
            HeatingCapacity = 0;
            DischargeTemp = 0;
            DischargePressure = 0;
            CondenserOutletTemp = 0;
            FanPower = 0;
            FanSpeed = 0;
            CondensingTemperature = 0;
            EVIPerfIntermediatePressure = 0;
            EVIPerfEconomizerLoad = 0;
            EVIPerfInjectionMassflow = 0;
            EVIPerfIntermediateDewTemp = 0;
            EVIPerfLiquidTempAtOutlet = 0;
            OptimizedDischargePressure = 0;
            RequiredSpeedHz = 0;
            MassflowBypass = 0;
            UnitOutletTemp = 0;
        }
    }
}
