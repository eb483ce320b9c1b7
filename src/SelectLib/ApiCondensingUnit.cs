/*
 * Exposes one selected condensing unit to COM callers as a thin wrapper over the owning Api
 * object, which does the actual calculation. Results are computed lazily: while UpdateRequired is
 * set, reading ErrorStatus, calling GetEnvelope or reading any member of Data makes Calculate hand
 * the work to Api. The results are then written back through the internal SetResults,
 * SetUnitSystemType, SetSEPR and SetTable methods. SetResults branches on Type, so
 * SetUnitSystemType has to run before it for the type-specific fields to be filled. Unit lookups
 * always go through the current Index into the shared select data.
 */
using FileReader.Concrete;
using BrireBex;
using BrireBex.Abstract;
using BrireBex.Concrete;
using BrireBex.Models;
using BrireBex.SelectObjects;
using System;
using System.Runtime.InteropServices;

namespace SelectLib
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    internal class ApiCondensingUnit : ApiBaseModel, ICondensingUnit
    {
        #region properties

        /// <summary>
        /// Built over the SelectData.Instance singleton. Every lookup below fetches the unit fresh
        /// by Index instead of caching it.
        /// </summary>
        private ISelectDataManager _selectData;

        /// <summary>
        /// Its Accessed event is wired to data_Accessed, so reading a result value can trigger a
        /// recalculation first.
        /// </summary>
        private ModelData _data;

        private SEPRData _seprData;

        /// <summary>
        /// Stays null until SetTable supplies a calculated table. GetTable and GetTableErrors fall
        /// back to filler values while it is null.
        /// </summary>
        private TableObject _table;

        /// <summary>
        /// Headers of the last table request. GetTable compares them with the caller's array to
        /// decide whether the table is stale.
        /// </summary>
        private CustomTableModel _customTable;

        private short _error;

        internal Api Api { get; set; }

        public IModelData Data { get { return _data; } }

        public ISEPRData SEPR { get { return _seprData; } }

        public int Type { get; internal set; }

        public bool IsHLR { get; internal set; }

        public bool IsSEPRCompliant { get; internal set; }

        public bool IsTandemCompressor { get; internal set; }

        public string CompressorName { get; internal set; }

        /// <summary>
        /// The getter can run a full calculation as a side effect. Callers should not treat reading
        /// it as cheap.
        /// </summary>
        public short ErrorStatus
        {
            get
            {
                if (UpdateRequired)
                    Calculate();
                return _error;
            }
            set
            {
                _error = value;
            }
        }

        /// <summary>
        /// Any status of zero or above counts as valid. Reading it goes through ErrorStatus, so it
        /// can trigger Calculate.
        /// </summary>
        public bool IsValid { get { return ErrorStatus >= 0; } }

        #endregion properties

        #region constructor

        /// <summary>
        /// Private so that instances come only from GetCondensingUnit. Both update flags start set,
        /// so the first read of any result forces a calculation.
        /// </summary>
        private ApiCondensingUnit()
        {
            _selectData = new SelectDataManager(SelectData.Instance);
            _data = ModelData.NewModelData();
            _seprData = SEPRData.NewSEPRData();
            _data.Accessed += new EventHandler(data_Accessed);
            _table = null;
            _customTable = null;
            UpdateRequired = true;
            TableUpdateRequired = true;
        }

        #endregion constructor

        #region interfaces

        /// <summary>
        /// Fills identity fields with placeholders: -1 for Index, refrigerant and power supply, and
        /// "Not Set" for Name. The caller sets the real values before results mean anything.
        /// </summary>
        internal static ApiCondensingUnit GetCondensingUnit()
        {
            var condensingUnit = new ApiCondensingUnit();
            condensingUnit.Index = -1;
            condensingUnit.Name = "Not Set";
            condensingUnit.RefrigerantId = -1;
            condensingUnit.PowerSupplyId = -1;

            return condensingUnit;
        }

        /// <summary>
        /// Hands the unit at Index to the base-class overload. Unlike GetEnvelope, this does not
        /// recalculate first.
        /// </summary>
        public void FindTechnicalData(ref int index, out string headerKey, out int category, out string name, out string value)
        {
            FindTechnicalData(_selectData.GetCondensingUnitByIndex(Index), ref index, out headerKey, out category, out name, out value);
        }

        public void FindAccessory(ref int index, out string headerKey, out string transkey, out int category, out string name, out string value)
        {
            FindAccessory(_selectData.GetCondensingUnitByIndex(Index), ref index, out headerKey, out transkey, out category, out name, out value);
        }

        public void FindMotorCode(ref int index, out string code, out string powerSupply, out string nominalVoltage, out string dolConnection, out string startConnection, out string ampsFactor)
        {
            // A direct cast, so the stored item has to be a CondensingUnit for this to succeed.
            var condensingUnit = (CondensingUnit)_selectData.GetCondensingUnitByIndex(Index);
            FindMotorCode(condensingUnit, ref index, out code, out powerSupply, out nominalVoltage, out dolConnection, out startConnection, out ampsFactor);
        }

        public void GetEnvelope(ref int index, out int envelopeType, out bool isSGR, out double sgrOrSuperheatValue, out int numberOfPoints, ref double[,] points)
        {
            // Recalculates first so the envelope reflects the current operating point.
            if (UpdateRequired)
                Calculate();

            var condensingUnit = (CondensingUnit)_selectData.GetCondensingUnitByIndex(Index);
            // The null-conditional means an unset unit passes a null compressor to the base
            // overload rather than failing here.
            var selectedComp = condensingUnit?.getComp();
            GetEnvelope(selectedComp, Api.PercentLoaded, Api.Speed, ref index, out envelopeType, out isSGR, out sgrOrSuperheatValue, out numberOfPoints, ref points);
        }

        public void GetTable(int requiredOutput, ref double[,] table)
        {
            // A caller array whose headers differ from the last request forces a rebuild, even if
            // nothing else has changed.
            if (!Helpers.ArrayMatchesCustomTableHeaders(_customTable, table))
            {
                TableUpdateRequired = true;
            }

            if (TableUpdateRequired)
            {
                // Api is expected to deliver the computed table back through SetTable.
                Api.CalculateCondensingUnitTables(table);
            }

            if (_table != null)
            {
                PopulateTableArray(_table, requiredOutput, ref table);
            }
            else
            {
                // With no table available, every cell is zeroed so the caller never reads stale
                // contents from its own array.
                for (int row = 0; row < table.GetLongLength(0); row++)
                {
                    for (int col = 0; col < table.GetLongLength(1); col++)
                    {
                        table[row, col] = 0;
                    }
                }
            }
        }

        /// <summary>
        /// Does not compute anything itself. It reports on the table left by the last GetTable
        /// call.
        /// </summary>
        public void GetTableErrors(ref int[,] tableErrors)
        {
            if (_table != null)
            {
                PopulateErrorTableArray(_table, ref tableErrors);
            }
            else
            {
                // Without a table, every cell is marked ItemNotSelected.
                for (int row = 0; row < tableErrors.GetLength(0); row++)
                {
                    for (int col = 0; col < tableErrors.GetLength(1); col++)
                    {
                        tableErrors[row, col] = (int)ApiErrorCode.ItemNotSelected;
                    }
                }
            }
        }

        #endregion interfaces

        #region functions

        /// <summary>
        /// All calculation lives in Api; this only delegates.
        /// </summary>
        internal void Calculate()
        {
            Api.CalculateCondensingUnit();
        }

        /// <summary>
        /// Maps the internal error to the API code, then copies results. Each value is converted
        /// from SI into Api.Units and rounded with KRound using the rules for its own parameter. A
        /// null unit zeroes the output fields instead.
        /// </summary>
        internal void SetResults(CondensingUnit condensingUnit, ErrorCode errorCode)
        {
            ErrorStatus = (short)ApiErrorHandling.GetApiErrorCode(errorCode);

            if (condensingUnit != null)
            {
                _data.Capacity = UnitConversions.ConvertFromSI(condensingUnit.getValue(Params.Capacity), Params.Capacity, Api.Units).KRound(Params.Capacity);
                _data.Power = UnitConversions.ConvertFromSI(condensingUnit.getValue(Params.Power), Params.Power, Api.Units).KRound(Params.Power);
                _data.Current = UnitConversions.ConvertFromSI(condensingUnit.getValue(Params.Current), Params.Current, Api.Units).KRound(Params.Current);
                _data.MassFlow = UnitConversions.ConvertFromSI(condensingUnit.getValue(Params.MassFlow), Params.MassFlow, Api.Units).KRound(Params.MassFlow);
                _data.HeatRejection = UnitConversions.ConvertFromSI(condensingUnit.getValue(Params.HeatRejection), Params.HeatRejection, Api.Units).KRound(Params.HeatRejection);
                _data.HeatingCapacity = UnitConversions.ConvertFromSI(condensingUnit.getValue(Params.HeatingCapacity), Params.HeatingCapacity, Api.Units).KRound(Params.HeatingCapacity);
                // Speed is kept in Hz and rounded to two decimals, with no unit conversion.
                _data.RequiredSpeedHz = condensingUnit.RequiredHzSpeed.ToRoundedDouble(2);
                // Reset to 0 and filled only for the LT_MODULE and MT_CO2SCROLLS types.
                _data.DischargeTemp = 0;
                if (Type == (int)ApiCondUnitSystemType.LT_MODULE || Type == (int)ApiCondUnitSystemType.MT_CO2SCROLLS)
                    _data.DischargeTemp = UnitConversions.ConvertFromSI(condensingUnit.getValue(Params.DischargeTemp), Params.Temperature, Api.Units).KRound(Params.Temperature);
                _data.CondensingTemperature = UnitConversions.ConvertFromSI(condensingUnit.getValue(Params.CondTemp), Params.CondTemp, Api.Units).KRound(Params.CondTemp);
                // Plain CO2 units take the outlet temperature from p1_t_B at the liquid receiver
                // pressure. Other CO2 units and EVI units read LiquidTemp directly.
                if (condensingUnit.CUType == CuType.CO2 && !condensingUnit.IsNewCoolMediumTemp && !condensingUnit.IsBoosterCycleCompatible)
                {
                    _data.UnitOutletTemp = UnitConversions.ConvertFromSI(condensingUnit.refrigerant.p1_t_B(condensingUnit.Co2Data.LiqReceiverPressure), Params.Temperature, Api.Units).KRound(Params.Temperature);
                }
                else if (condensingUnit.CUType == CuType.CO2 || condensingUnit.isEVI())
                {
                    _data.UnitOutletTemp = UnitConversions.ConvertFromSI(condensingUnit.getValue(Params.LiquidTemp), Params.Temperature, Api.Units).KRound(Params.Temperature);
                }
                else
                {
                    // For all other units, subcooling is subtracted from p1_t_B at the condensing
                    // pressure while still in SI. For example, 40 minus 5 of subcooling gives 35
                    // before conversion.
                    _data.UnitOutletTemp = UnitConversions.ConvertFromSI(condensingUnit.refrigerant.p1_t_B(condensingUnit.getValue(Params.CondPressure)) - condensingUnit.getValue(Params.Subcooling), Params.Temperature, Api.Units).KRound(Params.Temperature);
                }
                _data.OptimizedDischargePressure = 0;
                _data.MassFlowLiquidInj = 0;
                // LT_MODULE reads InjectionMassFlow while MT_CO2SCROLLS reads
                // LiquidInjectionMassFlow. Any other type leaves 0.
                if (Type == (int)ApiCondUnitSystemType.LT_MODULE)
                {
                    _data.MassFlowLiquidInj = UnitConversions.ConvertFromSI(condensingUnit.getValue(Params.InjectionMassFlow), Params.MassFlow, Api.Units).KRound(Params.MassFlow);
                }
                else if (Type == (int)ApiCondUnitSystemType.MT_CO2SCROLLS)
                {
                    _data.MassFlowLiquidInj = UnitConversions.ConvertFromSI(condensingUnit.getValue(Params.LiquidInjectionMassFlow), Params.MassFlow, Api.Units).KRound(Params.MassFlow);
                }
                _data.DischargePressure = 0;
                _data.CondenserOutletTemp = 0;
                // Takes the SortValue of the mechanical entry with header M2490 if present,
                // otherwise the electrical entry E16039, otherwise 0. That value is used as
                // stored, without unit conversion.
                _data.FanPower = condensingUnit.MechanicalData.Find(item => item.Header?.Name.Equals("M2490") == true)?.SortValue ?? condensingUnit.ElectricalData.Find(item => item.Header?.Name.Equals("E16039") == true)?.SortValue ?? 0;
                _data.FanSpeed = 0;
                _data.MassflowBypass = 0;
                // For MT_CO2SCROLLS, the fan power found above is replaced by the converted
                // calculated FanPower.
                if (Type == (int)ApiCondUnitSystemType.MT_CO2SCROLLS)
                {
                    // Discharge pressure uses the EvapPressure parameter's conversion and
                    // rounding.
                    _data.DischargePressure = UnitConversions.ConvertFromSI(condensingUnit.getValue(Params.DischAbsPressure), Params.EvapPressure, Api.Units).KRound(Params.EvapPressure);
                    _data.CondenserOutletTemp = UnitConversions.ConvertFromSI(condensingUnit.getValue(Params.CoolGasTemp), Params.Temperature, Api.Units).KRound(Params.Temperature);
                    _data.FanPower = UnitConversions.ConvertFromSI(condensingUnit.getValue(Params.FanPower), Params.Power, Api.Units).KRound(Params.Power);
                    // Fan speed is truncated to an integer with no conversion.
                    _data.FanSpeed = (int)condensingUnit.getValue(Params.FanSpeed);
                    _data.MassflowBypass = UnitConversions.ConvertFromSI(condensingUnit.getValue(Params.ByPassMassFlow), Params.MassFlow, Api.Units).KRound(Params.MassFlow);
                }

                if (condensingUnit.isEVI())
                {
                    _data.EVIPerfEconomizerLoad = UnitConversions.ConvertFromSI(condensingUnit.getValue(Params.LoadRatio), Params.LoadRatio, Api.Units).KRound(Params.LoadRatio);
                    _data.EVIPerfInjectionMassflow = UnitConversions.ConvertFromSI(condensingUnit.getValue(Params.InjectionMassFlow), Params.InjectionMassFlow, Api.Units).KRound(Params.InjectionMassFlow);
                    _data.EVIPerfIntermediateDewTemp = UnitConversions.ConvertFromSI(condensingUnit.getValue(Params.TsiDew), Params.TsiDew, Api.Units).KRound(Params.TsiDew);
                    _data.EVIPerfIntermediatePressure = UnitConversions.ConvertFromSI(condensingUnit.getValue(Params.IntermediatePressure), Params.IntermediatePressure, Api.Units).KRound(Params.IntermediatePressure);
                    _data.EVIPerfLiquidTempAtOutlet = UnitConversions.ConvertFromSI(condensingUnit.getValue(Params.LiquidTemp), Params.LiquidTemp, Api.Units).KRound(Params.LiquidTemp);
                    // The early return skips the zeroing below, keeping the EVI values just
                    // written.
                    return;
                }

                // Non-EVI units get zeros, so values from an earlier EVI calculation cannot
                // linger.
                _data.EVIPerfEconomizerLoad = 0;
                _data.EVIPerfInjectionMassflow = 0;
                _data.EVIPerfIntermediateDewTemp = 0;
                _data.EVIPerfIntermediatePressure = 0;
                _data.EVIPerfLiquidTempAtOutlet = 0;
            }
            else
            {
                _data.Capacity = 0;
                _data.Power = 0;
                _data.Current = 0;
                _data.MassFlow = 0;
                _data.HeatRejection = 0;
                _data.HeatingCapacity = 0;
                _data.DischargeTemp = 0;
                _data.MassFlowLiquidInj = 0;
                _data.CondensingTemperature = 0;
                _data.EVIPerfEconomizerLoad = 0;
                _data.EVIPerfInjectionMassflow = 0;
                _data.EVIPerfIntermediateDewTemp = 0;
                _data.EVIPerfIntermediatePressure = 0;
                _data.EVIPerfLiquidTempAtOutlet = 0;
                _data.DischargePressure = 0;
                _data.CondenserOutletTemp = 0;
                _data.FanPower = 0;
                _data.FanSpeed = 0;
                _data.MassflowBypass = 0;
                _data.UnitOutletTemp = 0;
                _data.RequiredSpeedHz = 0;
            }
        }

        internal void SetTable(CustomTableModel customTable, TableObject table)
        {
            _table = table;
            _customTable = customTable;
        }

        /// <summary>
        /// This is what makes reading Data lazily refresh the results.
        /// </summary>
        private void data_Accessed(object sender, EventArgs e)
        {
            if (UpdateRequired)
                Calculate();
        }

        /// <summary>
        /// Checks run in priority order: HLR, then booster (LT_MODULE), then new cool medium
        /// temperature (MT_CO2SCROLLS), else DEFAULT. A null unit leaves Type as it was.
        /// </summary>
        internal void SetUnitSystemType(CondensingUnit condensingUnit)
        {
            if (condensingUnit != null)
            {
                if (condensingUnit.isHlr)
                {
                    Type = (int)ApiCondUnitSystemType.HLR;
                }
                else if (condensingUnit.IsBoosterCycleCompatible)
                {
                    Type = (int)ApiCondUnitSystemType.LT_MODULE;
                }
                else if (condensingUnit.IsNewCoolMediumTemp)
                {
                    Type = (int)ApiCondUnitSystemType.MT_CO2SCROLLS;
                }
                else
                {
                    Type = (int)ApiCondUnitSystemType.DEFAULT;
                }
            }
        }

        internal void SetSEPR(CondensingUnit condensingUnit)
        {
            // SEPR values are computed only when SeprStatus is positive. Otherwise every SEPR
            // field is reset to not-applicable defaults.
            if (condensingUnit != null && condensingUnit?.SeprStatus > 0)
            {
                condensingUnit.CalcSepr();
                _seprData.EnergyIndex = (int)ApiUnitEnergyIndexes.NotApplicable;
                _seprData.LT = 0;
                _seprData.MT = 0;
                _seprData.TemperatureReference = (int)ApiTemperatureReferences.DewPoint;
                // Refrigerants with glide use the arithmetic mean temperature unless
                // useDewForGlide is set. Glide flag "N", or dew use, gives dew point.
                _seprData.TemperatureReference = (condensingUnit.refrigerant.glide.ToString() != "N" && !condensingUnit.refrigerant.useDewForGlide) ? (int)ApiTemperatureReferences.ArthMeanTemp : (int)ApiTemperatureReferences.DewPoint;

                // A result counts when its error is below FirstFatalError. Non-fatal warnings
                // still produce values.
                if (condensingUnit.SeprLt != null && condensingUnit.SeprLt.Error < ErrorCode.FirstFatalError)
                {
                    _seprData.EnergyIndex = condensingUnit.SeprLt.UsesCOP ? (int)ApiUnitEnergyIndexes.COP : (int)ApiUnitEnergyIndexes.SEPR;
                    // When UsesCOP is set, the first COP entry is reported instead of the SEPR
                    // figure, rounded to two decimals.
                    _seprData.LT = (condensingUnit.SeprLt.UsesCOP ? condensingUnit.SeprLt.COP[0] : condensingUnit.SeprLt.Sepr).ToRoundedDouble(2);
                }

                if (condensingUnit.SeprMt != null && condensingUnit.SeprMt.Error < ErrorCode.FirstFatalError)
                {
                    // When both LT and MT results are usable, EnergyIndex ends up taken from MT,
                    // because it is assigned last.
                    _seprData.EnergyIndex = condensingUnit.SeprMt.UsesCOP ? (int)ApiUnitEnergyIndexes.COP : (int)ApiUnitEnergyIndexes.SEPR;
                    _seprData.MT = (condensingUnit.SeprMt.UsesCOP ? condensingUnit.SeprMt.COP[0] : condensingUnit.SeprMt.Sepr).ToRoundedDouble(2);
                }
            }
            else
            {
                _seprData.TemperatureReference = (int)ApiTemperatureReferences.DewPoint;
                _seprData.EnergyIndex = (int)ApiUnitEnergyIndexes.NotApplicable;
                _seprData.LT = 0;
                _seprData.MT = 0;
            }
        }
        #endregion functions
    }

}
