/*
 * Holds one set of operating conditions for the COM-facing API and tells listeners when any of
 * them changes. Each property setter stores its value and then calls OpCondsUpdated. That method
 * raises OpConditionsUpdated unless _massUpdateInProgress is set. SetOpConditions and the
 * constructor set the flag around their batches of assignments, so a bulk load raises no per-field
 * events, while each single assignment from a client raises one. SetToPreset writes no fields
 * itself: it picks a preset through Helpers.GetOpCondPreset and passes it to the owning Api.
 */
using System;
using BrireBex;
using BrireBex.SelectObjects;

namespace SelectLib
{
    /// <summary>
    /// ClassInterfaceType.None means no class interface is generated, so COM clients reach these
    /// members only through IApiOpConditions.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    class ApiOpConditions : IApiOpConditions
    {
        /// <summary>
        /// While true, setters raise no event, and CondensingPressure leaves _useOptPressure
        /// unchanged. It is set only for the length of SetOpConditions and most of the constructor.
        /// </summary>
        bool _massUpdateInProgress;
        double _evapTemp;
        double _evapPressure;
        bool _useEvapTemp;
        double _condTemp;
        double _condPressure;
        bool _useCondTemp;
        double _sgr;
        double _suctSuperheat;
        bool _useSGR;
        double _liqTemp;
        double _subcooling;
        double _coolGasTemp;
        bool _useLiq;
        double _ambient;
        bool _isMid = false;
        double _speedHz;
        int _load;
        bool _useOptPressure=false;
        int _vapourInjSetup=0;

        /// <summary>
        /// Raised with EventArgs.Empty after a single property change outside a bulk update, so
        /// handlers get no hint of which property changed and must reread what they need.
        /// </summary>
        internal event EventHandler OpConditionsUpdated;
        /// <summary>
        /// SetToPreset reads this directly, so it must be assigned before that call.
        /// </summary>
        internal Api Api { get; set; }

        public double EvaporatingTemperature
        {
            get
            {
                return _evapTemp;
            }
            set
            {
                _evapTemp = value;
                OpCondsUpdated();
            }
        }

        public double EvaporatingPressure
        {
            get
            {
                return _evapPressure;
            }
            set
            {
                _evapPressure = value;
                OpCondsUpdated();
            }
        }

        public bool UseEvapTemp
        {
            get
            {
                return _useEvapTemp;
            }
            set
            {
                _useEvapTemp = value;
                OpCondsUpdated();
            }

        }

        public double CondensingTemperature
        {
            get
            {
                return _condTemp;
            }
            set
            {
                _condTemp = value;
                OpCondsUpdated();
            }
        }

        public double CondensingPressure
        {
            get
            {
                return _condPressure;
            }
            set
            {
                _condPressure = value;

                // Setting the pressure by hand turns optimised-pressure mode off. During a bulk
                // load the mode is left alone, because SetOpConditions copies UseOptimizedPressure
                // from its source further down. Changing _useOptPressure here raises no event of
                // its own; the single OpCondsUpdated below covers both changes.
                if (!_massUpdateInProgress)
                    _useOptPressure = false;

                OpCondsUpdated();
            }
        }

        public bool UseCondTemp
        {
            get
            {
                return _useCondTemp;
            }
            set
            {
                _useCondTemp = value;
                OpCondsUpdated();
            }
        }

        public double SuctionGasReturn
        {
            get
            {
                return _sgr;
            }
            set
            {
                _sgr = value;
                OpCondsUpdated();
            }
        }

        public double SuctionSuperheat
        {
            get
            {
                return _suctSuperheat;
            }
            set
            {
                _suctSuperheat = value;
                OpCondsUpdated();
            }
        }

        public bool UseSGR
        {
            get
            {
                return _useSGR;
            }
            set
            {
                _useSGR = value;
                OpCondsUpdated();
            }
        }

        public double LiquidTemperature
        {
            get
            {
                return _liqTemp;
            }
            set
            {
                _liqTemp = value;
                OpCondsUpdated();
            }
        }

        public double Subcooling
        {
            get
            {
                return _subcooling;
            }
            set
            {
                _subcooling = value;
                OpCondsUpdated();
            }
        }

        public double CoolGasTemperature
        {
            get
            {
                return _coolGasTemp;
            }
            set
            {
                _coolGasTemp = value;
                OpCondsUpdated();
            }
        }

        public bool UseLiquidTemp
        {
            get
            {
                return _useLiq;
            }
            set
            {
                _useLiq = value;
                OpCondsUpdated();
            }
        }

        public double Ambient
        {
            get
            {
                return _ambient;
            }
            set
            {
                _ambient = value;
                OpCondsUpdated();
            }
        }

        public bool IsMidPoint
        {
            get
            {
                return _isMid;
            }
            set
            {
                _isMid = value;
                OpCondsUpdated();
            }
        }

        public double SpeedHz
        {
            get
            {
                return _speedHz;
            }
            set
            {
                _speedHz = value;
                OpCondsUpdated();
            }
        }

        public int PercentLoaded
        {
            get
            {
                return _load;
            }
            set
            {
                _load = value;
                OpCondsUpdated();
            }
        }


        /// <summary>
        /// Any direct CondensingPressure assignment outside a bulk update clears this. A client
        /// that wants the mode on must set it after the pressure, or the pressure assignment
        /// switches it off again.
        /// </summary>
        public bool UseOptimizedPressure
        {
            get
            {
                return _useOptPressure;
            }
            set
            {
                _useOptPressure = value;
                OpCondsUpdated();
            }
        }

        public int VapourInjSetup
        {
            get
            {
                return _vapourInjSetup;
            }
            set
            {
                _vapourInjSetup = value;
                OpCondsUpdated();
            }
        }

        /// <summary>
        /// Neither SetOpConditions nor SetToPreset's own code writes this or IsMidPoint, so after a
        /// bulk load they keep their earlier values.
        /// </summary>
        int _multiStageCycleConfiguration;

        double _intermSuctionSuperheat;
        public double IntermediateSuctionSuperheat
        {
            get { return _intermSuctionSuperheat; }
            set
            {
                _intermSuctionSuperheat = value;
                OpCondsUpdated();
            }
        }

        double _intermDewTemperature;
        public double IntermediateDewTemperature
        {
            get { return _intermDewTemperature; }
            set
            {
                _intermDewTemperature = value;
                OpCondsUpdated();
            }
        }

        double _intermAbsPressure;
        public double IntermediateAbsPressure
        {
            get { return _intermAbsPressure; }
            set
            {
                _intermAbsPressure = value;
                OpCondsUpdated();
            }
        }

        bool _useIntermTemp;
        public bool UseIntermTemp
        {
            get
            {
                return _useIntermTemp;
            }
            set
            {
                _useIntermTemp = value;
                OpCondsUpdated();
            }
        }

        bool _tandemFixSpeedCompressorOpStatus;
        public bool TandemFixSpeedCompressorOpStatus
        {
            get
            {
                return _tandemFixSpeedCompressorOpStatus;
            }
            set
            {
                _tandemFixSpeedCompressorOpStatus = value;
                OpCondsUpdated();
            }
        }

        public void SetToPreset(int productType, int presetType)
        {
            // A productType equal to SelectionType.Compressor reads the active compressor; any
            // other number is treated as a condensing unit.
            var product = productType == (int)SelectionType.Compressor ? (ApiBaseModel)Api.ActiveCompressor : (ApiBaseModel)Api.ActiveCondensingUnit;
            // A null product gives false, so the non-CO2 presets are chosen.
            var isCo2 = product?.IsCO2 ?? false;
            // Only true for a condensing unit whose Type is CoolLTOption. For compressors it is
            // always false, and GetOpCondPreset ignores it there anyway.
            var isNewCoolLT = productType == (int)SelectionType.CondensingUnit ? Api.ActiveCondensingUnit.Type == (int)BrireBex.SelectObjects.SelectionType.CoolLTOption : false;
            var preset = Helpers.GetOpCondPreset(productType, presetType, isCo2, isNewCoolLT);
            // An unknown product or preset number yields null. The conditions then stay as they
            // are and nothing signals the miss to the caller.
            if (preset != null)
            {
                Api.SetOpConditionsToPreset(preset);
            }
        }


        public int MultiStageCycleConfiguration
        {
            get
            {
                return _multiStageCycleConfiguration;
            }
            set
            {
                _multiStageCycleConfiguration = value;
                OpCondsUpdated();
            }
        }


        double _flashTankAbsPressure;
        public double FlashTankAbsPressure
        {
            get { return _flashTankAbsPressure; }
            set
            {
                _flashTankAbsPressure = value;
                OpCondsUpdated();
            }
        }

        double _requiredCapacity;
        public double RequiredCapacity
        {
            get { return _requiredCapacity; }
            set
            {
                _requiredCapacity = value;
                OpCondsUpdated();
            }
        }

        /// <summary>
        /// The constructor is private, so every instance comes from here and starts with the
        /// constructor defaults.
        /// </summary>
        internal static ApiOpConditions GetOpConditions()
        {
            return new ApiOpConditions();
        }

        /// <summary>
        /// Each value arrives in SI and is converted into units. Pressures use the EvapPressure
        /// conversion, absolute temperatures use Temperature, and superheat, subcooling and
        /// intermediate superheat use TempDiff.
        /// </summary>
        internal void SetOpConditions(OpConditions opConditions, MeasurementUnits units)
        {
            // Every setter below runs with events suppressed, so listeners are not called once per
            // field while the object is half updated.
            this._massUpdateInProgress = true;

            
            // This assignment comes before UseOptimizedPressure, and the flag keeps it from
            // clearing optimised-pressure mode. The mode therefore ends up exactly as the source
            // has it.
            this.CondensingPressure = UnitConversions.ConvertFromSI(opConditions.CondensingPressure, Params.EvapPressure, units);
            this.CondensingTemperature = UnitConversions.ConvertFromSI(opConditions.CondensingTemperature, Params.Temperature, units);

            this.EvaporatingTemperature = UnitConversions.ConvertFromSI(opConditions.EvaporatingTemperature, Params.Temperature, units);
            this.EvaporatingPressure = UnitConversions.ConvertFromSI(opConditions.EvaporatingPressure, Params.EvapPressure, units);
            this.SuctionGasReturn = UnitConversions.ConvertFromSI(opConditions.SuctionGasReturnTemperature, Params.Temperature, units);
            this.SuctionSuperheat = UnitConversions.ConvertFromSI(opConditions.Superheat, Params.TempDiff, units);

            this.Subcooling = UnitConversions.ConvertFromSI(opConditions.Subcooling, Params.TempDiff, units);
            this.LiquidTemperature = UnitConversions.ConvertFromSI(opConditions.LiquidTemperature, Params.Temperature, units);
            this.CoolGasTemperature = UnitConversions.ConvertFromSI(opConditions.CoolGasTemperature, Params.Temperature, units);

            this.Ambient = UnitConversions.ConvertFromSI(opConditions.ambient, Params.Temperature, units);

            // SpeedHz, percentLoaded and RequiredCapacity are copied as they are, with no unit
            // conversion.
            this.SpeedHz = opConditions.SpeedHz;
            this.PercentLoaded = opConditions.percentLoaded;

            this.UseEvapTemp = opConditions.useEvapTemp;
            this.UseCondTemp = opConditions.useCondTemp;
            this.UseSGR = opConditions.useSGR;
            this.UseLiquidTemp = opConditions.useLiq;
            this.UseOptimizedPressure = opConditions.OptimizedPressureMode;
            // The EviSetup value is stored as its underlying integer.
            this.VapourInjSetup = (int)opConditions.EviSetup;

            this.IntermediateSuctionSuperheat = UnitConversions.ConvertFromSI(opConditions.HXsh, Params.TempDiff, units);
            this.IntermediateDewTemperature = UnitConversions.ConvertFromSI(opConditions.TLO, Params.Temperature, units);
            this.IntermediateAbsPressure = UnitConversions.ConvertFromSI(opConditions.IntermAbsPressure, Params.EvapPressure, units);
            this.UseIntermTemp = opConditions.useIntermTemp;
            this.TandemFixSpeedCompressorOpStatus = opConditions.IsFixSpeedRunning;

            this.FlashTankAbsPressure = UnitConversions.ConvertFromSI(opConditions.FlashTankAbsPressure, Params.EvapPressure, units);
            this.RequiredCapacity = opConditions.RequiredCapacity;
            
            // Clearing the flag raises nothing, so a whole bulk load finishes without any
            // OpConditionsUpdated event.
            this._massUpdateInProgress = false;
        }

        /// <summary>
        /// These defaults are written as they stand, not converted from SI as in SetOpConditions.
        /// EvaporatingPressure, CondensingPressure, SuctionSuperheat, LiquidTemperature and
        /// IntermediateAbsPressure are never assigned here and stay 0.
        /// </summary>
        ApiOpConditions()
        {
            this._massUpdateInProgress = true;

            EvaporatingTemperature = -10.0;
            UseEvapTemp = true;
            CondensingTemperature = 45.0;
            UseCondTemp = true;
            SuctionGasReturn = 20.0;
            UseSGR = true;
            Subcooling = 0;
            UseLiquidTemp = false;
            CoolGasTemperature = 35.0;
            Ambient = 32.0;
            IsMidPoint = false;
            SpeedHz = 50.0;
            PercentLoaded = 100;
            UseOptimizedPressure = false;
            VapourInjSetup = 0;

            IntermediateSuctionSuperheat = 0.0;
            IntermediateDewTemperature = 0.0;
            UseIntermTemp = true;

            TandemFixSpeedCompressorOpStatus = true;

            // The last three setters run with the flag cleared. No handler can be attached to an
            // object still being constructed, so the event is null and nothing is raised.
            this._massUpdateInProgress = false;

            // The enum is stored as its integer value, the same form a COM client reads and
            // writes.
            MultiStageCycleConfiguration = (int)ApiMultiStageCycleOption.CycleOptionAuto;
            FlashTankAbsPressure = 38;
            RequiredCapacity = 0;
        }

        /// <summary>
        /// Called by every setter. The null-conditional invoke skips the call when there are no
        /// subscribers.
        /// </summary>
        void OpCondsUpdated()
        {
            if(!_massUpdateInProgress)
            OpConditionsUpdated?.Invoke(this, EventArgs.Empty);
        }

    }
}
