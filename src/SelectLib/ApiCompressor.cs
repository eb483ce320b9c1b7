/*
 * Gives COM clients the results for the selected compressor, which is found by Index through the
 * select data manager on every call. Results are worked out lazily. Three flags mark the stored
 * results, polynomials and table as stale. Reading ErrorStatus or the envelope, or reading Data
 * through its Accessed event, first runs Api.CalculateCompressor when UpdateRequired is set.
 * SetResults, SetTable and SetSpeedRange store converted, rounded values in the fields the getters
 * read. The Api property must be set before any member that calculates or reads units, speed or
 * load.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using BrireBex.Concrete;
using BrireBex.SelectObjects;
using BrireBex.Abstract;
using FileReader.Concrete;
using BrireBex.Models;
using SelectLib.Code;
using SelectLib.Code.Abstract;

namespace SelectLib
{
    /// <summary>
    /// With ClassInterfaceType.None, COM clients reach this class only through the ICompressor
    /// interface.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    internal class ApiCompressor : ApiBaseModel, ICompressor
    {
        /// <summary>
        /// Looks up the live compressor by Index each time, so a change of Index takes effect at
        /// once.
        /// </summary>
        private ISelectDataManager _selectData;
        /// <summary>
        /// Last results, already converted to Api.Units. Reading it raises Accessed, which
        /// recalculates if stale.
        /// </summary>
        private ModelData _data;
        /// <summary>
        /// Speed range for the current operating point. Reading it raises Accessed, which refreshes
        /// it if stale.
        /// </summary>
        private SpeedRangeData _speedRangeData;
        /// <summary>
        /// Headers of the last table request. GetTable compares them with the caller's array to
        /// decide whether to recompute.
        /// </summary>
        private CustomTableModel _customTable;
        /// <summary>
        /// Result of the last table calculation. It stays null until SetTable stores one, and then
        /// GetTable and GetTableErrors read it.
        /// </summary>
        private TableObject _table;
        /// <summary>
        /// Cached polynomial table. It is fetched again only when PolynomialUpdateRequired is set.
        /// </summary>
        private TableObject _polynomialsTable;

        /// <summary>
        /// Owning API object. It supplies units, operating conditions, load percentage and speed,
        /// and runs the calculations.
        /// </summary>
        internal Api Api { get; set; }
        internal bool PolynomialUpdateRequired { get; set; }

        #region Public Properties
        public IModelData Data
        {
            get
            {
                return _data;
            }
        }

        public ISpeedRangeData SpeedRangeValidityForOpPoint
        {
            get
            {
                return _speedRangeData;
            }
        }

        private short _error;
        /// <summary>
        /// Getting this value recalculates first when results are stale, so it never reports an
        /// outdated error. Setting it only stores the code.
        /// </summary>
        public short ErrorStatus
        {
            get
            {
                if (UpdateRequired)
                {
                    Calculate();
                }
                return _error;
            }
            set
            {
                _error = value;
            }
        }

        /// <summary>
        /// Negative codes mean invalid. Zero and positive codes count as valid.
        /// </summary>
        public bool IsValid
        {
            get
            {
                return (ErrorStatus >= 0);
            }
        }

        public bool IsTandem { get; internal set; }
        #endregion

        #region Constructors
        /// <summary>
        /// Private, so instances come from GetCompressor. All three flags start true, so the first
        /// read of any result triggers a calculation.
        /// </summary>
        private ApiCompressor()
        {
            _language = LanguageProvider.GetInstance(ApiLanguageDataProvider.Instance);
            _selectData = new SelectDataManager(SelectData.Instance);
            _data = ModelData.NewModelData();
            // These handlers make a plain property read of Data or SpeedRangeValidityForOpPoint
            // refresh stale results.
            _data.Accessed += data_Accessed;
            _speedRangeData = SpeedRangeData.NewSpeedRangeData();
            _speedRangeData.Accessed += speedRangeData_Accessed;
            _table = null;
            _customTable = null;
            _polynomialsTable = null;
            UpdateRequired = true;
            PolynomialUpdateRequired = true;
            TableUpdateRequired = true;
        }
        #endregion

        /// <summary>
        /// Makes a compressor with index, refrigerant and power supply set to -1 and the name "Not
        /// Set". Api is still unset, and the caller must assign it.
        /// </summary>
        internal static ApiCompressor GetCompressor()
        {
            ApiCompressor theCompressor = new ApiCompressor();
            theCompressor.Index = -1;
            theCompressor.Name = "Not Set";
            theCompressor.RefrigerantId = -1;
            theCompressor.PowerSupplyId = -1;
            return theCompressor;
        }

        #region Public Methods
        /// <summary>
        /// The public wrappers resolve the compressor from Index and pass it to the base cursor
        /// helpers. They keep the same ref-index loop contract.
        /// </summary>
        public void FindTechnicalData(ref int index, out string headerKey, out int category, out string name, out string value)
        {
            FindTechnicalData(_selectData.GetCompressorByIndex(Index), ref index, out headerKey, out category, out name, out value);
        }

        public void FindAccessory(ref int index, out string headerKey, out string transKey, out int category, out string name, out string value)
        {
            FindAccessory(_selectData.GetCompressorByIndex(Index), ref index, out headerKey, out transKey, out category, out name, out value);
        }

        public void FindMotorCode(ref int index, out string code, out string powerSupply, out string nominalVoltage, out string dolConnection, out string startConnection, out string ampsFactor)
        {
            Compressor compressor = _selectData.GetCompressorByIndex(Index);
            FindMotorCode(compressor, ref index, out code, out powerSupply, out nominalVoltage, out dolConnection, out startConnection, out ampsFactor);
        }

        /// <summary>
        /// Recalculates if stale, then picks envelopes with the API's current load percentage and
        /// speed.
        /// </summary>
        public void GetEnvelope(ref int index, out int envelopeType, out bool isSGR, out double sgrOrSuperheatValue, out int numberOfPoints, ref double[,] points)
        {
            if (UpdateRequired)
            {
                Calculate();
            }
            Compressor compressor = _selectData.GetCompressorByIndex(Index);
            GetEnvelope(compressor, Api.PercentLoaded, Api.Speed, ref index, out envelopeType, out isSGR, out sgrOrSuperheatValue, out numberOfPoints, ref points);
        }

        /// <summary>
        /// Fetches the polynomial table once, then reuses it until the flag is set again. Capacity,
        /// power, current and mass flow coefficients are written in Api.Units. Any other output, a
        /// missing compressor or a missing table zeroes the whole array, so stale coefficients
        /// never remain.
        /// </summary>
        public void GetPolynomialCoefficients(int requiredOutput, ref double[] coefficients)
        {
            Compressor compressor = _selectData.GetCompressorByIndex(Index);
            if (PolynomialUpdateRequired)
            {
                _polynomialsTable = Api.GetPolynomialsTable();
                PolynomialUpdateRequired = false;
            }
            if (compressor != null && _polynomialsTable != null)
            {
                switch (requiredOutput)
                {
                    case (int)RequiredOutput.Capacity:
                        Helpers.SetPolynomialCoeffs(Params.Capacity, _polynomialsTable, Api.Units, ref coefficients);
                        break;
                    case (int)RequiredOutput.Power:
                        Helpers.SetPolynomialCoeffs(Params.Power, _polynomialsTable, Api.Units, ref coefficients);
                        break;
                    case (int)RequiredOutput.Current:
                        Helpers.SetPolynomialCoeffs(Params.Current, _polynomialsTable, Api.Units, ref coefficients);
                        break;
                    case (int)RequiredOutput.MassFlow:
                        Helpers.SetPolynomialCoeffs(Params.MassFlow, _polynomialsTable, Api.Units, ref coefficients);
                        break;

                    default:
                        for (int i = 0; i < coefficients.Length; i++)
                        {
                            coefficients[i] = 0;
                        }
                        break;
                }
            }
            else
            {
                for (int i = 0; i < coefficients.Length; i++)
                {
                    coefficients[i] = 0;
                }
            }
        }

        /// <summary>
        /// A caller array whose headers differ from the last request forces a new calculation for
        /// that array, even if nothing else changed. After that the stored table is copied in. If
        /// there is no table, every entry is zeroed, headers included.
        /// </summary>
        public void GetTable(int requiredOutput, ref double[,] table)
        {
            if (!Helpers.ArrayMatchesCustomTableHeaders(_customTable, table))
            {
                TableUpdateRequired = true;
            }
            if (TableUpdateRequired)
            {
                Api.CalculateCompressorTables(table);
            }

            if (_table != null)
            {
                PopulateTableArray(_table, requiredOutput, ref table);
            }
            else
            {
                for (int i = 0; i < table.GetLength(0); i++)
                {
                    for (int j = 0; j < table.GetLength(1); j++)
                    {
                        table[i, j] = 0;
                    }
                }
            }
        }

        /// <summary>
        /// Does not recalculate. It reads the table left by the last GetTable, so call that first.
        /// With no table, every entry becomes ItemNotSelected, headers included.
        /// </summary>
        public void GetTableErrors(ref int[,] tableErrors)
        {
            if (_table != null)
            {
                PopulateErrorTableArray(_table, ref tableErrors);
            }
            else
            {
                for (int i = 0; i < tableErrors.GetLength(0); i++)
                {
                    for (int j = 0; j < tableErrors.GetLength(1); j++)
                    {
                        tableErrors[i, j] = (int)ApiErrorCode.ItemNotSelected;
                    }
                }
            }
        }

        /// <summary>
        /// Not zero only for EVI compressors whose valid_data is 8 or 9. The limit comes from the
        /// API's current condensing pressure.
        /// </summary>
        public double MaxAllowedIntermediatePressure
        {
            get
            {
                Compressor compressor = _selectData.GetCompressorByIndex(Index);
                if (compressor != null && (compressor.data.valid_data == 8 || compressor.data.valid_data == 9) && compressor.isEVI())
                {
                    return OpConditions.MaxAllowedIntermediatePressure(Api.OpConds.CondensingPressure);
                }
                else
                {
                    return 0;
                }
            }
        }
        #endregion

        #region Internal Methods
        /// <summary>
        /// Calculation itself lives in Api. This only hands it off.
        /// </summary>
        internal void Calculate()
        {
            Api.CalculateCompressor();
        }

        /// <summary>
        /// Stores results for the compressor. Each value is converted from SI into Api.Units and
        /// then rounded by its parameter's rule. The error code is mapped to the API code first,
        /// whatever the compressor.
        /// </summary>
        internal void SetResults(Compressor compressor, OpConditions opConds, ErrorCode errorCode)
        {
            ErrorStatus = (short)ApiErrorHandling.GetApiErrorCode(errorCode);
            if (compressor != null)
            {
                _data.Capacity = Rounding.KRound(UnitConversions.ConvertFromSI(compressor.getValue(Params.Capacity), Params.Capacity, Api.Units), Params.Capacity);
                _data.Power = Rounding.KRound(UnitConversions.ConvertFromSI(compressor.getValue(Params.Power), Params.Power, Api.Units), Params.Power);
                _data.Current = Rounding.KRound(UnitConversions.ConvertFromSI(compressor.getValue(Params.Current), Params.Current, Api.Units), Params.Current);
                _data.MassFlow = Rounding.KRound(UnitConversions.ConvertFromSI(compressor.getValue(Params.MassFlow), Params.MassFlow, Api.Units), Params.MassFlow);
                _data.HeatRejection = Rounding.KRound(UnitConversions.ConvertFromSI(compressor.getValue(Params.HeatRejection), Params.HeatRejection, Api.Units), Params.HeatRejection);
                _data.HeatingCapacity = Rounding.KRound(UnitConversions.ConvertFromSI(compressor.getValue(Params.HeatingCapacity), Params.HeatingCapacity, Api.Units), Params.HeatingCapacity);
                _data.Displacement = Rounding.KRound(UnitConversions.ConvertFromSI(compressor.getValue(Params.Displacement), Params.Displacement, Api.Units), Params.Displacement);
                // Required speed is rounded to two decimals without unit conversion.
                _data.RequiredSpeedHz = compressor.RequiredHzSpeed.ToRoundedDouble(2);
                _data.MassFlowLiquidInj = 0;
                _data.CondenserOutletTemp = 0;
                _data.DischargePressure = 0;
                _data.DischargeTemp = 0;
                _data.FanPower = 0;
                _data.FanSpeed = 0;
                _data.MassflowBypass = 0;
                _data.UnitOutletTemp = 0;
                // With no operating conditions, the value 0 is converted instead.
                _data.CondensingTemperature = Rounding.KRound(UnitConversions.ConvertFromSI(opConds?.CondensingTemperature ?? 0, Params.CondTemp, Api.Units), Params.CondTemp);
                // Applies only when valid_data is 6 or 8 and the EVI setup is not SystemLess. The
                // value is converted as absolute discharge pressure but rounded with the
                // condensing pressure rule.
                if ((compressor?.data?.valid_data == 6 || compressor?.data?.valid_data == 8) && opConds != null && opConds.EviSetup != MusselEviSetupOptions.SystemLess)
                {
                    _data.OptimizedDischargePressure = Rounding.KRound(UnitConversions.ConvertFromSI(opConds.OptimizedP2, Params.DischAbsPressure, Api.Units), Params.CondPressure);
                }
                else
                {
                    _data.OptimizedDischargePressure = 0;
                }

                // EVI fields are filled only for EVI compressors and zeroed for all others, so an
                // earlier EVI result cannot carry over.
                if (compressor.isEVI())
                {
                    // Economizer load is the subcooler's capacity, converted and rounded as one.
                    _data.EVIPerfEconomizerLoad = Rounding.KRound(UnitConversions.ConvertFromSI(compressor.getValue(Params.SubcoolerCapacity), Params.SubcoolerCapacity, Api.Units), Params.SubcoolerCapacity);
                    _data.EVIPerfInjectionMassflow = Rounding.KRound(UnitConversions.ConvertFromSI(compressor.getValue(Params.InjectionMassFlow), Params.InjectionMassFlow, Api.Units), Params.InjectionMassFlow);
                    _data.EVIPerfIntermediateDewTemp = Rounding.KRound(UnitConversions.ConvertFromSI(compressor.getValue(Params.TsiDew), Params.TsiDew, Api.Units), Params.TsiDew);
                    _data.EVIPerfIntermediatePressure = Rounding.KRound(UnitConversions.ConvertFromSI(compressor.getValue(Params.IntermediatePressure), Params.IntermediatePressure, Api.Units), Params.IntermediatePressure);
                    _data.EVIPerfLiquidTempAtOutlet = Rounding.KRound(UnitConversions.ConvertFromSI(compressor.getValue(Params.LiquidTemp), Params.LiquidTemp, Api.Units), Params.LiquidTemp);
                }
                else
                {
                    _data.EVIPerfEconomizerLoad = 0;
                    _data.EVIPerfInjectionMassflow = 0;
                    _data.EVIPerfIntermediateDewTemp = 0;
                    _data.EVIPerfIntermediatePressure = 0;
                    _data.EVIPerfLiquidTempAtOutlet = 0;
                }
            }
            else
            {
                // A null compressor zeroes the listed fields. CondensingTemperature and
                // OptimizedDischargePressure are not set in this branch and keep their earlier
                // values.
                _data.Capacity = 0;
                _data.Power = 0;
                _data.Current = 0;
                _data.MassFlow = 0;
                _data.HeatRejection = 0;
                _data.HeatingCapacity = 0;
                _data.Displacement = 0;
                _data.MassFlowLiquidInj = 0;
                _data.CondenserOutletTemp = 0;
                _data.DischargePressure = 0;
                _data.DischargeTemp = 0;
                _data.EVIPerfEconomizerLoad = 0;
                _data.EVIPerfInjectionMassflow = 0;
                _data.EVIPerfIntermediateDewTemp = 0;
                _data.EVIPerfIntermediatePressure = 0;
                _data.EVIPerfLiquidTempAtOutlet = 0;
                _data.FanPower = 0;
                _data.FanSpeed = 0;
                _data.RequiredSpeedHz = 0;
                _data.MassflowBypass = 0;
                _data.UnitOutletTemp = 0;
            }
        }

        /// <summary>
        /// Stores the table together with the headers it was built for, so GetTable can tell when a
        /// later array asks for different headers.
        /// </summary>
        internal void SetTable(CustomTableModel customTable, TableObject table)
        {
            _table = table;
            _customTable = customTable;
        }

        /// <summary>
        /// Only variable-speed compressors get a range from the current operating conditions,
        /// taken in SI. The error code from that lookup is returned as is.
        /// </summary>
        internal ErrorCode SetSpeedRange(Compressor compressor, OpConditions opConds)
        {
            // opConds must be non-null here, because its fields are read directly.
            if (compressor != null && compressor.isVariableSpeed())
            {
                _speedRangeData.Min = 0.0;
                _speedRangeData.Max = 0.0;
                _speedRangeData.Unit = (int)SpeedUnit.SpeedUnitHz;
                double minSpeed;
                double maxSpeed;
                ErrorCode ec = compressor.getSpeedRange(opConds.EvaporatingTemperature, opConds.CondensingTemperature, opConds.CondensingPressure, opConds.SuctionGasReturnTemperature, opConds.Superheat, out minSpeed, out maxSpeed);
                // The unit follows the first envelope at 100% load. With useRPM, speeds are
                // rounded to whole RPM, for example 1500.4 to 1500. Otherwise they stay in Hz at
                // two decimals, for example 25.456 to 25.46. No envelope means Hz.
                if (compressor.EnvelopeList(100).FirstOrDefault()?.useRPM ?? false)
                {
                    _speedRangeData.Min = minSpeed.ToRoundedDouble(0);
                    _speedRangeData.Max = maxSpeed.ToRoundedDouble(0);
                    _speedRangeData.Unit = (int)SpeedUnit.SpeedUnitRpm;
                }
                else
                {
                    _speedRangeData.Min = minSpeed.ToRoundedDouble(2);
                    _speedRangeData.Max = maxSpeed.ToRoundedDouble(2);
                    _speedRangeData.Unit = (int)SpeedUnit.SpeedUnitHz;
                }
                return ec;
            }
            else
            {
                // A fixed-speed or missing compressor gets a 0 to 0 Hz range and the HighSuperheat
                // code.
                _speedRangeData.Min = 0.0;
                _speedRangeData.Max = 0.0;
                _speedRangeData.Unit = (int)SpeedUnit.SpeedUnitHz;
                return ErrorCode.HighSuperheat;
            }
        }

        #endregion

        #region Event Handlers
        /// <summary>
        /// Recalculates only when results are stale, so repeated reads of Data do not recompute.
        /// </summary>
        private void data_Accessed(object sender, EventArgs e)
        {
            if (UpdateRequired)
            {
                Calculate();
            }
        }

        /// <summary>
        /// Gated by the same UpdateRequired flag, but runs the separate speed range calculation and
        /// not the full compressor calculation.
        /// </summary>
        private void speedRangeData_Accessed(Object sender, EventArgs e)
        {
            if (UpdateRequired)
            {
                Api.CalculateSpeedRangeValidity();
            }
        }
        #endregion
    }
}
