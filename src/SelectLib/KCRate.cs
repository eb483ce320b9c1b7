/*
 * Exposes compressor and condensing-unit selection data to COM clients: catalogue enumeration,
 * single-point ratings, rating tables, polynomial coefficients and operating envelopes. Every
 * entry point resolves a model from _data by refrigerant index, power-supply index and either a
 * model name or a numeric ID. It then builds an OpConditions through one of the private builders
 * and hands it either to the model's calculate method or to a TableManager. Results return only
 * through out and ref parameters, and lookup failures are reported as error codes. Table results
 * are copied into caller-sized two-dimensional arrays whose row 0 and column 0 carry the axis
 * headings. The find-First/find-Next pairs share an integer cursor that the caller passes back on
 * each call until it comes back as -1.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Reflection;
using System.Diagnostics;
using System.Runtime.InteropServices;

using BrireBex;
using BrireBex.Abstract;
using BrireBex.Concrete;
using BrireBex.Models;
using BrireBex.SelectObjects;
using DataFileReaderConcrete = FileReader.Concrete;

#pragma warning disable IDE1006 // Naming Styles

namespace SelectLib
{
    /// <summary>
    /// Registered for COM with no generated class interface, so COM clients reach its members only
    /// through IKCRate; being internal with a private constructor, it is created only by GetKCRate.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    internal class KCRate : IKCRate
    {
        /// <summary>
        /// Catalogue access used by every method: refrigerants, power supplies, families,
        /// compressors and condensing units are looked up here, and the find-Next enumerators index
        /// its lists directly, so their cursor values are positions in these lists.
        /// </summary>
        private ISelectDataManager _data;

        /// <summary>
        /// Private so that GetKCRate is the only way to get an instance; each instance builds its
        /// own SelectDataManager around the object returned by SelectData.Instance.
        /// </summary>
        private KCRate()
        // ------------------------------------------------------------
        {
            this._data = new SelectDataManager(DataFileReaderConcrete.SelectData.Instance);
        }

        /// <summary>
        /// Factory for the private constructor; every call returns a new instance with its own data
        /// manager.
        /// </summary>
        internal static KCRate GetKCRate()
        {
            return new KCRate();
        }

        // --------------------------------------------------------
        public void version(out int datav, out short codev, out short progv)
        // ----------------------------------
        {
            // The data level is reported as its absolute value, so a level of -3 is returned as 3.
            datav = this._data.VersionInfo.DataVersion;
            codev = (short)Math.Abs(this._data.VersionInfo.DataLevel);
            // The program version comes from this assembly's file version resource, packed as
            // major*100 + minor, so file version 4.7.x.x yields 407; a minor part of 100 or more
            // would run into the major digits.
            FileVersionInfo findversion = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);
            progv = (short)(findversion.FileMajorPart * 100 + findversion.FileMinorPart);
        }

        // -----------------------------------------------------------------------
        public void CRating(string compModelName, int refrigCode, int powSupCode, bool tempMidpoint, bool suctionSGR, double suctionRetGasTemp, double subcooling, 
            ref bool[] requiredOutput, ref double[,] capacity, ref double[,] power, ref double[,] current, ref double[,] massFlow, ref double[,] heatReject, ref int[,] errorCode)
        // -----------------------------------------------------------------------
        {
            // Passes -1 as the speed or loading value; it is a local, so whatever
            // GetCompressorTables writes back is discarded, and a digital or variable-speed match
            // receives -1 as its loading or speed.
            float freqLoad = -1;
            this.GetCompressorTables(compModelName, refrigCode, powSupCode, tempMidpoint, suctionSGR, suctionRetGasTemp, subcooling, ref freqLoad,
                ref requiredOutput, ref capacity, ref power, ref current, ref massFlow, ref heatReject, ref errorCode);
        }
        
        // -----------------------------------------------------------------------
        public void CURating(string condModelName, int refrigCode, int powSupCode, bool tempMidpoint, bool suctionSGR, double suctionRetGasTemp, double subcooling,
            ref bool[] requiredOutput, ref double[,] capacity, ref double[,] power, ref double[,] current, ref double[,] massFlow, ref double[,] heatReject, ref double[,] condTemp, ref int[,] errorCode)
        // -----------------------------------------------------------------------
        {
            // Refrigerant and power supply are validated before the model so that a bad code gets
            // its own error; each failure records the code into errorCode through ApiErrorHandling
            // and returns without building a table.
            Refrigerant refrigerant = this._data.GetRefrigerantByIndex(refrigCode);
            if (refrigerant == null)
            {
                ApiErrorHandling.SetErrorCode(ErrorCode.NoSuchRefrigerant, ref errorCode);
                return;
            }

            PowerSupply powerSupply = this._data.GetPowerSupplyByIndex(powSupCode);
            if (powerSupply == null)
            {
                ApiErrorHandling.SetErrorCode(ErrorCode.NoSuchPowerSupply, ref errorCode);
                return;
            }

            CondensingUnit selectedCondensingUnit = (CondensingUnit)this._data.GetCondensingUnitByName(condModelName, refrigerant, powerSupply);
            if (selectedCondensingUnit == null)
            {
                // A failed model lookup is narrowed: if some unit has this model name and
                // refrigerant index, only the supply can be wrong, so NoSuchPowerSupply is
                // reported; otherwise NoSuchModel.
                if (this._data.CondensingUnits.Any(c => (c.modelName == condModelName && c.refrigerant.index == refrigCode)))
                    ApiErrorHandling.SetErrorCode(ErrorCode.NoSuchPowerSupply, ref errorCode);
                else
                    ApiErrorHandling.SetErrorCode(ErrorCode.NoSuchModel, ref errorCode);
                return;
            }

            // This builder sets suction state, subcooling and glide protocol but no evaporating or
            // condensing temperature.
            OpConditions opConditions = this.GetOpConditions(suctionSGR, suctionRetGasTemp, subcooling, tempMidpoint);

            // Variable-speed units are always tabulated at 50 Hz; the speed is set on the
            // conditions, on the unit and on its compressor so all three agree.
            if (selectedCondensingUnit.isVariableSpeed())
            {
                opConditions.SpeedHz = 50.0;
                selectedCondensingUnit.RequiredHzSpeed = 50.0;
                selectedCondensingUnit.comp.RequiredHzSpeed = 50.0;
            }

            TableManager tableManager = new TableManager();
            // Helpers.GetCustomTable inspects the capacity array, read as SI; when it yields a
            // custom table the selection uses it, otherwise the model's default table is computed.
            CustomTableModel customTable = Helpers.GetCustomTable(capacity, MeasurementUnits.SI);
            TableObject theResult;
            if (customTable != null)
                theResult = tableManager.SelectTableData(selectedCondensingUnit, ProductGroup.CondensingUnits, opConditions, MeasurementUnits.SI, customTable);
            else
                theResult = tableManager.SelectTableData(selectedCondensingUnit, ProductGroup.CondensingUnits, opConditions, MeasurementUnits.SI);

            // Uses the overload that also fills condTemp, which only condensing-unit tables
            // return.
            this.PopulateTableArrays(theResult, requiredOutput, ref capacity, ref power, ref current, ref massFlow, ref heatReject, ref condTemp, ref errorCode);
        }

        // -----------------------------------------------------------------------
        public void CCCRating(string compModelName, int refrigCode, int powSupCode, bool tempMidpoint, bool suctionSGR, double suctionRetGasTemp, double subcooling, ref float freqLoad,
            ref bool[] requiredOutput, ref double[,] capacity, ref double[,] power, ref double[,] current, ref double[,] massFlow, ref double[,] heatReject, ref int[,] errorCode)
        // -----------------------------------------------------------------------
        {
            // Unlike CRating, the caller's freqLoad is passed by reference, so a fixed-capacity
            // match resets the caller's variable to -1.
            this.GetCompressorTables(compModelName, refrigCode, powSupCode, tempMidpoint, suctionSGR, suctionRetGasTemp, subcooling, ref freqLoad,
                ref requiredOutput, ref capacity, ref power, ref current, ref massFlow, ref heatReject, ref errorCode);
        }

        // -----------------------------------------------------------------------
        public void Testing(string name, int number, double value, bool flag, object anarray)
        // -----------------------------------------------------------------------
        {
            // Builds a text report of how the arguments arrived: the scalar values and, for an int
            // array, its rank and the lower and upper bound of each dimension; any other element
            // type or a non-array object is reported as invalid.
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("Name = " + name);
            sb.AppendLine(String.Format("Number = {0}", number));
            sb.AppendLine(String.Format("Value = {0}", value));
            sb.AppendLine("Flag is " + flag.ToString().ToLower());
            if (anarray != null)
            {
                if (anarray is Array)
                {
                    Array theArray = (Array)anarray;
                    if (theArray.GetType().GetElementType() == typeof(int))
                    {
                        sb.AppendLine(string.Format("Array Dimensions = {0}", theArray.Rank));
                        for (int dim = 0; dim < theArray.Rank; dim++)
                        {
                            sb.AppendLine(String.Format("Dimension {0} bounds = {1} and {2}", dim + 1, theArray.GetLowerBound(dim), theArray.GetUpperBound(dim)));
                        }
                    }
                    else
                        sb.AppendLine("Array type is invalid");
                }
                else
                    sb.AppendLine("Array is invalid");
            }
            else
                sb.AppendLine("Array is NULL");

            // The relative path resolves against the process's current directory, and an existing
            // file is overwritten.
            File.WriteAllText("CRTest.txt", sb.ToString());
        }

        // -----------------------------------------------------------------------
        public void C_Rating ( int ID, ref string name, int @ref, int sup, double evap, double cond, bool ismid, bool isSGR, double sgr, double cool,
                       ref double cap, ref double pel, ref double i, ref double mf, ref double hr, ref double hc, ref short error )
        // -----------------------------------------------------------------------
        {
            // Locals that absorb the EVI outputs (imf, tsi, psi, eco, lo) and distT that
            // GetCompressorRating can write; C_Rating does not return them.
            double imf = 0, tsi = 0, psi = 0, eco = 0, lo = 0, distT = 0;
            // For a variable-speed or digital match this -1 becomes the requested speed or
            // loading.
            float freqLoad = -1;
            this.GetCompressorRating( ID, ref name, @ref, sup, evap, cond, ismid, isSGR, sgr, cool, ref freqLoad,
                ref cap, ref pel, ref i, ref mf, ref hr, ref hc, ref imf, ref tsi, ref psi, ref eco, ref lo, ref distT, ref error );
        }

        // -----------------------------------------------------------------------
        public void U_Rating ( int ID, ref string name, int @ref, int sup, double evap, double amb, bool ismid, bool isSGR, double sgr,
                       ref double cap, ref double pel, ref double i, ref double mf, ref double hr, ref double cond, ref short error )
        // ----------------------------------
        {
            // The ID lookup comes first; a zero or unknown ID falls through to the name lookup
            // when a non-blank name is given.
            CondensingUnit unit = null;
            if ( ID != 0 )
                unit = (CondensingUnit)this._data.GetCondensingUnitByIndex(ID);

            if (unit == null && string.IsNullOrWhiteSpace(name) == false)
            {
                Refrigerant refrigerant = this._data.GetRefrigerantByIndex(@ref);
                if (refrigerant == null)
                {
                    // Lookup failures store the raw ErrorCode value, while the calculation result
                    // below is mapped through GetApiErrorCode.
                    error = (short)ErrorCode.NoSuchRefrigerant;
                    return;
                }

                PowerSupply powerSupply = this._data.GetPowerSupplyByIndex(sup);
                if (powerSupply == null)
                {
                    error = (short)ErrorCode.NoSuchPowerSupply;
                    return;
                }

                unit = (CondensingUnit)this._data.GetCondensingUnitByName(name, refrigerant, powerSupply);
            }

            if (unit == null)
            {
                error = (short)ErrorCode.NoSuchModel;
                return;
            }
            // The catalogue name is written back, so a caller who looked up by ID also gets the
            // model name.
            name = unit.modelName;

            // Condensing-unit ratings take an ambient temperature instead of a condensing
            // temperature; sgr is read as suction gas return temperature or as superheat depending
            // on isSGR.
            OpConditions op = this.GetOpConditions(evap, amb, isSGR, sgr, ismid);
            if(unit.isVariableSpeed())
            {
                op.SpeedHz = 50.0;
                unit.RequiredHzSpeed = 50.0;
                unit.comp.RequiredHzSpeed = 50.0;
            }
            // The cycle is computed from the unit's own refrigerant, which after an ID lookup need
            // not match the @ref argument.
            op.calculateCycle(unit.refrigerant);

            ErrorCode code = unit.calculate(op, ProductClass.CondUnit, false, true);
            error = (short)ApiErrorHandling.GetApiErrorCode(code);

            // Below ErrorCode.Major the outputs are written; Major or worse leaves cap, pel, i,
            // mf, hr and cond holding the caller's values, with only error set.
            if (code < ErrorCode.Major)
            {
                // Each value is rounded by Rounding.KRound using the rule for that parameter.
                cap = Rounding.KRound(unit.getValue(Params.Capacity), Params.Capacity);
                pel = Rounding.KRound(unit.getValue(Params.Power), Params.Power);
                i = Rounding.KRound(unit.getValue(Params.Current), Params.Current);
                mf = Rounding.KRound(unit.getValue(Params.MassFlow), Params.MassFlow);
                hr = Rounding.KRound(unit.getValue(Params.HeatRejection), Params.HeatRejection);
                cond = Rounding.KRound(unit.getValue(Params.CondTemp), Params.CondTemp);
            }
        }

        // -----------------------------------------------------------------------
        public void CVI_Rating ( int ID, ref string name, int @ref, int sup, double evap, double cond, bool ismid, bool isSGR, double sgr, double cool,
                        ref double cap, ref double pel, ref double i, ref double mf, ref double hr, ref double hc,
                        ref double imf, ref double tsi, ref double psi, ref double eco, ref double lo, ref short error )
        // -----------------------------------------------------------------------
        {
            // Returns the EVI outputs but drops the discharge temperature, and rates at a fixed -1
            // speed or loading.
            float freqload = -1;
            double distT = 0;
            this.GetCompressorRating ( ID, ref name, @ref, sup, evap, cond, ismid, isSGR, sgr, cool, ref freqload,
                ref cap, ref pel, ref i, ref mf, ref hr, ref hc, ref imf, ref tsi, ref psi, ref eco, ref lo, ref distT, ref error );
        }

        // -----------------------------------------------------------------------
        public void CCC_Rating ( int ID, ref string name, int @ref, int sup, double evap, double cond, bool ismid, bool isSGR, double sgr, double cool, ref float freqload,
                        ref double cap, ref double pel, ref double i, ref double mf, ref double hr, ref double hc,
                        ref double imf, ref double tsi, ref double psi, ref double eco, ref double lo, ref short error )
        // ----------------------------------
        {
            // Same as CVI_Rating except that freqload comes from the caller and is passed back,
            // reset to -1 for fixed-capacity compressors.
            double distT = 0;
            this.GetCompressorRating ( ID, ref name, @ref, sup, evap, cond, ismid, isSGR, sgr, cool, ref freqload,
                ref cap, ref pel, ref i, ref mf, ref hr, ref hc, ref imf, ref tsi, ref psi, ref eco, ref lo, ref distT, ref error );
        }
        
        // -----------------------------------------------------------------------
        public void findFirstRefrig ( out string name, out short code, out short kind, out int idx )
        // ----------------------------------
        {
            // Resets the cursor to the start; the caller then calls findNextRefrig with the
            // returned idx until it comes back as -1.
            idx = 0;
            this.findNextRefrig ( out name, out code, out kind, ref idx );
        }
        
        // -----------------------------------------------------------------------
        public void findNextRefrig ( out string name, out short code, out short kind, ref int idx )
        // ----------------------------------
        {
            // idx is the position of the next refrigerant in the data list; on success it advances
            // by one, and past the end every output becomes null or -1, with idx -1 marking the
            // end.
            if ( idx < this._data.Refrigerants.Count )
            {
                Refrigerant theRefrigerant = this._data.Refrigerants[idx];
                name = theRefrigerant.name;
                code = (short)theRefrigerant.index;
                // kind carries the refrigerant's glide value cast to short.
                kind = (short)theRefrigerant.glide;
                idx += 1;
            }
            else
            {
                name = null;
                code = -1;
                kind = -1;
                idx = -1;
            }
        }

        // -----------------------------------------------------------------------
        public void findFirstFamily ( out string name, out short code, out int idx )
        // ----------------------------------
        {
            // Starts the compressor-family enumeration at position 0.
            idx = 0;
            this.findNextFamily ( out name, out code, ref idx );
        }

        // -----------------------------------------------------------------------
        public void findNextFamily ( out string name, out short code, ref int idx )
        // ----------------------------------
        {
            // The compressor-family list is rebuilt on every call, so idx indexes the filtered
            // list rather than the full Families list; positions stay the same only while the data
            // is unchanged.
            List<Family> theFamilies = this._data.Families.Where(f => f.FamilyKind == FamilyKind.Compressor).ToList();
            if ( idx < theFamilies.Count() )
            {
                Family theFamily = theFamilies[idx];
                name = theFamily.name;
                code = (short)theFamily.index;
                idx += 1;
            }
            else
            {
                name = null;
                code = -1;
                idx = -1;
            }
        }

        // -----------------------------------------------------------------------
        public void findFirstSupply ( out string name, out int code, out short freq, out short phases, out double vnom, out int idx )
        // ----------------------------------
        {
            // Starts the power-supply enumeration at position 0.
            idx = 0;
            this.findNextSupply ( out name, out code, out freq, out phases, out vnom, ref idx );
        }

        // -----------------------------------------------------------------------
        public void findNextSupply ( out string name, out int code, out short freq, out short phases, out double vnom, ref int idx )
        // ----------------------------------
        {
            if ( idx < this._data.PowerSupplies.Count )
            {
                PowerSupply thePowerSupply = this._data.PowerSupplies[idx];
                // The display name is the supply's ToString text; code is the supply index that
                // the rating methods take as sup.
                name = thePowerSupply.ToString();
                code = thePowerSupply.index;
                freq = (short)thePowerSupply.frequency;
                phases = (short)thePowerSupply.phases;
                vnom = thePowerSupply.nominalVoltage;
                idx += 1;
            }
            else
            {
                name = null;
                code = -1;
                freq = -1;
                phases = -1;
                vnom = -1;
                idx = -1;
            }
        }

        // -----------------------------------------------------------------------
        public void findFirstModel(short @ref, short sup, out string name, out int code, out short fam, out double swvol, out short cctrl, out int idx)
        // ----------------------------------
        {
            // Starts the model enumeration for one refrigerant and supply pair at position 0.
            idx = 0;
            this.findNextModel ( @ref, sup, out name, out code, out fam, out swvol, out cctrl, ref idx );
        }

        // -----------------------------------------------------------------------
        public void findNextModel ( short @ref, short sup, out string name, out int code, out short fam, out double swvol, out short cctrl, ref int idx )
        // ----------------------------------
        {
            // Rebuilt on each call: matching compressors first, then matching HLR condensing
            // units, so a cursor past the compressor count lands on the units; a null refrigerant
            // or supply never matches.
            List<BaseModel> models = new List<BaseModel>();
            models.AddRange(this._data.Compressors.Where(c => c.refrigerant?.index == @ref && c.powerSupply?.index == sup));
            models.AddRange(this._data.CondensingUnits.Where(c => c.refrigerant?.index == @ref && c.powerSupply?.index == sup && c.isHlr));
            
            if (idx < models.Count())
            {
                name = models[idx].modelName;
                Compressor theCompressor;
                // An HLR unit is reported through its inner compressor, so code, family, swept
                // volume and control type describe that compressor and only the name is the
                // unit's.
                if ( models[idx] is CondensingUnit )
                    theCompressor = ( (CondensingUnit)models[idx]).comp;
                else
                    theCompressor = (Compressor)models[idx];

                // code is the compressor's nonUniqueId, which the compressor-rating methods try
                // first when given an ID.
                code = theCompressor.nonUniqueId;
                fam = (short) ( theCompressor.family?.index ?? -1 );
                swvol = theCompressor.getSweptVolume();
                // Variable speed is checked before digital, so a compressor reporting both is
                // listed as VariableSpeed.
                if ( theCompressor.isVariableSpeed() )
                    cctrl = (short)CapacityControl.VariableSpeed;
                else if ( theCompressor.isDigital() )
                    cctrl = (short)CapacityControl.VariableLoad;
                else
                    cctrl = (short)CapacityControl.FixedCapacity;

                idx += 1;
            }
            else
            {
                name = null;
                code = -1;
                fam = -1;
                swvol = -1;
                cctrl = -1;
                idx = -1;
            }
        }
        
        // -----------------------------------------------------------------------
        public void findFirstUFamily ( out string name, out short code, out int idx )
        // ----------------------------------
        {
            // Starts the condensing-unit family enumeration at position 0.
            idx = 0;
            this.findNextUFamily ( out name, out code, ref idx );
        }

        // -----------------------------------------------------------------------
        public void findNextUFamily ( out string name, out short code, ref int idx )
        // ----------------------------------
        {
            // Only condensing-unit families are listed, rebuilt on each call like the compressor
            // families.
            List<Family> theFamilies = this._data.Families.Where(f => f.FamilyKind == FamilyKind.CondensingUnit).ToList();

            if ( idx < theFamilies.Count )
            {
                Family theFamily = theFamilies[idx];
                name = theFamily.name;
                code = (short)theFamily.index;
                idx += 1;
            }
            else
            {
                name = null;
                code = -1;
                idx = -1;
            }
        }

        // -----------------------------------------------------------------------
        public void findFirstUModel ( short @ref, short sup, out string name, out int code, out short fam, out short sepr, out int idx )
        // ----------------------------------
        {
            // Starts the condensing-unit model enumeration at position 0.
            idx = 0;
            this.findNextUModel ( @ref, sup, out name, out code, out fam, out sepr, ref idx );
        }


        // -----------------------------------------------------------------------
        public void findNextUModel ( short @ref, short sup, out string name, out int code, out short fam, out short sepr, ref int idx )
        // ----------------------------------
        {
            // Only non-HLR units are listed; HLR units appear in the compressor model enumeration
            // instead. code is the unit index that U_Rating accepts as ID.
            List<CondensingUnit> units = this._data.CondensingUnits.Where(c => c.refrigerant?.index == @ref && c.powerSupply?.index == sup && c.isHlr == false).ToList();

            if ( idx < units.Count )
            {
                CondensingUnit theUnit = units[idx];
                name = theUnit.modelName;
                code = theUnit.index;
                fam = (short) ( theUnit.family?.index ?? -1 );
                sepr = (short) theUnit.SeprStatus;
                idx += 1;
            }
            else
            {
                name = null;
                code = -1;
                fam = -1;
                sepr = -1;
                idx = -1;
            }
        }

        // -----------------------------------------------------------------------
        public void CPIDcoeffs(string compModelName, int refrigCode, int powSupCode, bool tempMidPoint, int opconds, bool isSGR, double gasTemp, double subcooling, bool inImperial, ref double[] capacity, ref double[] power, ref double[] current, ref double[] massFlow)
        // -----------------------------------------------------------------------
        {
            // inImperial picks the unit system for both the table selection and the returned
            // coefficients.
            MeasurementUnits theUnits = inImperial ? MeasurementUnits.Imperial : MeasurementUnits.SI;

            // Exact match on name, refrigerant index and supply index, with no HLR fallback; if
            // nothing matches, the coefficient arrays are left as passed and no error is reported.
            Compressor selectedCompressor = this._data.Compressors.FirstOrDefault(c => c.modelName == compModelName && c.refrigerant?.index == refrigCode && c.powerSupply?.index == powSupCode);

            if (selectedCompressor != null)
            {
                OpConditions opConditions = this.GetOpConditions(isSGR, gasTemp, subcooling, tempMidPoint);
                // A positive opconds applies a preset through setARI; zero or negative skips it.
                if(opconds > 0)
                    opConditions.setARI(opconds);
                // Loading is fixed at 100 percent for the coefficients.
                opConditions.percentLoaded = 100;

                TableManager tableManager = new TableManager();
                TableObject theResult = tableManager.SelectTableData(selectedCompressor, ProductGroup.Compressors, opConditions, theUnits, assumeAirCooled: true);
                // Each quantity is turned into polynomial coefficients in the chosen units and
                // written into its array by Helpers.SetPolynomialCoeffs.
                Helpers.SetPolynomialCoeffs ( Params.Capacity, theResult, theUnits, ref capacity );
                Helpers.SetPolynomialCoeffs ( Params.Power, theResult, theUnits, ref power );
                Helpers.SetPolynomialCoeffs ( Params.Current, theResult, theUnits, ref current );
                Helpers.SetPolynomialCoeffs ( Params.MassFlow, theResult, theUnits, ref massFlow );
            }
        }

        // -----------------------------------------------------------------------
        public void getEnvelope(int modelID, string modelName, short refCode, short supCode, float freqLoad, ref short envIndex, out short envType, out bool isSGR, out double gasTemp, out short count, ref double[,] points)
        // ----------------------------------
        {
            // A positive modelID is tried first on nonUniqueId; an unmatched or non-positive ID
            // falls back to name, refrigerant and supply.
            Compressor theCompressor = null;
            if (modelID > 0)
                theCompressor = this._data.Compressors.FirstOrDefault(c => c.nonUniqueId == modelID);
            if (theCompressor == null)
                theCompressor = this._data.Compressors.FirstOrDefault(c => c.modelName == modelName && c.refrigerant?.index == refCode && c.powerSupply?.index == supCode);

            if (theCompressor != null)
            {
                // The envelope list is chosen with freqLoad truncated to int, while a variable
                // envelope below receives the unrounded value.
                List<Envelope> theEnvelopes = theCompressor.EnvelopeList((int)freqLoad);
                // envIndex is 1-based: 1 selects the first envelope; zero, negative or beyond the
                // list is treated as not found.
                if (envIndex > 0 && envIndex <= theEnvelopes.Count())
                {
                    Envelope theEnvelope = theEnvelopes[envIndex - 1];
                    if (theEnvelope is VariableEnvelope)
                        theEnvelope = theEnvelope.getSpeedEnvelope(freqLoad);

                    if (theEnvelope != null)
                    {
                        envType = (short)theEnvelope.header.control;
                        isSGR = theEnvelope.header.SGR;
                        gasTemp = theEnvelope.header.gastemp;
                        // count covers every point even when points has fewer rows; extra points
                        // are counted but not stored.
                        count = (short)(theEnvelope.envMin.Count + theEnvelope.envMax.Count);

                        // Points form one outline: minimum-boundary points by ascending cond, then
                        // maximum-boundary points by descending cond, with cond in column 0 and
                        // evap in column 1. Example: 3 min and 2 max points into a [4,2] array
                        // give count 5, rows 0-3 filled and the last max point skipped.
                        int ptCount = 0;
                        foreach (EnvPoint thePoint in theEnvelope.envMin.OrderBy(p => p.cond))
                        {
                            if (ptCount < points.GetLength(0))
                            {
                                if (points.GetLength(1) > 0)
                                    points[ptCount, 0] = thePoint.cond;
                                if (points.GetLength(1) > 1)
                                    points[ptCount, 1] = thePoint.evap;
                            }
                            ptCount++;
                        }
                        foreach (EnvPoint thePoint in theEnvelope.envMax.OrderByDescending(p => p.cond))
                        {
                            if (ptCount < points.GetLength(0))
                            {
                                if (points.GetLength(1) > 0)
                                    points[ptCount, 0] = thePoint.cond;
                                if (points.GetLength(1) > 1)
                                    points[ptCount, 1] = thePoint.evap;
                            }
                            ptCount++;
                        }
                        // On success envIndex keeps the caller's value.
                        return;
                    }
                }
            }

            // Not found: envIndex, envType, gasTemp and count become -1, isSGR false, and points
            // is left untouched.
            envIndex = -1;
            envType = -1;
            isSGR = false;
            gasTemp = -1;
            count = -1;
        }

        // ---------------------------------------------------------------------------------
        private OpConditions GetOpConditions(double evapTemp, double amb, bool isSGR, double sgr, bool ismid)
        // ---------------------------------------------------------------------------------
        {
            // Builder for condensing-unit point ratings: evaporating temperature plus ambient,
            // with no condensing temperature or subcooling set.
            OpConditions theOpConditions = new OpConditions();

            // sgr is a single value read either as suction gas return temperature or as superheat,
            // depending on isSGR.
            theOpConditions.useSGR = isSGR;
            if (theOpConditions.useSGR)
                theOpConditions.SuctionGasReturnTemperature = sgr;
            else
                theOpConditions.Superheat = sgr;
            theOpConditions.useEvapTemp = true;
            theOpConditions.EvaporatingTemperature = evapTemp;
            theOpConditions.ambient = amb;
            // ismid selects mid-point rather than dew-point temperatures for glide refrigerants.
            theOpConditions.RefrigerantProtocol = ismid ? GlideRefrigerantProtocol.MidPoint : GlideRefrigerantProtocol.DewPoint;

            return theOpConditions;
        }


        // ---------------------------------------------------------------------------------
        private OpConditions GetR744OpConditions(double evapTemp, double cond, bool isSGR, double sgr, double cool, bool ismid, bool isTranscrit)
        // ---------------------------------------------------------------------------------
        {
            // Builder for CO2: the condensing side is given as a pressure with useCondTemp
            // cleared, and cool is read as CoolGasTemperature when transcritical or as subcooling
            // otherwise.
            OpConditions theOpConditions = new OpConditions();

            theOpConditions.useSGR = isSGR;
            if (theOpConditions.useSGR)
                theOpConditions.SuctionGasReturnTemperature = sgr;
            else
                theOpConditions.Superheat = sgr;
            theOpConditions.RefrigerantProtocol = ismid ? GlideRefrigerantProtocol.MidPoint : GlideRefrigerantProtocol.DewPoint;
            theOpConditions.useCondTemp = false;
            theOpConditions.CondensingPressure = cond;
            // isTranscrit is decided in GetCompressorRating by comparing cond with the
            // refrigerant's critical pressure.
            if ( isTranscrit )
                theOpConditions.CoolGasTemperature = cool;
            else
            {
                theOpConditions.useLiq = false;
                theOpConditions.Subcooling = cool;
            }
            theOpConditions.useEvapTemp = true;
            theOpConditions.EvaporatingTemperature = evapTemp;

            return theOpConditions;
        }


        // ---------------------------------------------------------------------------------
        private OpConditions GetOpConditions(double evapTemp, double condTemp, bool isSGR, double sgr, double cool, bool ismid)
        // ---------------------------------------------------------------------------------
        {
            // Point-rating builder for other refrigerants: starts from the table builder's
            // suction, subcooling and glide settings, then sets condensing and evaporating
            // temperatures.
            OpConditions theOpConditions = GetOpConditions(isSGR, sgr, cool, ismid);
            theOpConditions.useCondTemp = true;
            theOpConditions.CondensingTemperature = condTemp;
            theOpConditions.useEvapTemp = true;
            theOpConditions.EvaporatingTemperature = evapTemp;

            return theOpConditions;
        }

        private OpConditions GetOpConditions(bool suctionSGR, double suctionRetGasTemp, double subcooling, bool tempMidPoint)
        {
            // Table builder: sets suction, subcooling and glide protocol but no evaporating or
            // condensing temperature, so single-point callers add those afterwards.
            OpConditions theOpConditions = new OpConditions();

            theOpConditions.useSGR = suctionSGR;
            if (theOpConditions.useSGR)
                theOpConditions.SuctionGasReturnTemperature = suctionRetGasTemp;
            else
                theOpConditions.Superheat = suctionRetGasTemp;
            theOpConditions.useLiq = false;
            theOpConditions.Subcooling = subcooling;
            theOpConditions.RefrigerantProtocol = tempMidPoint ? GlideRefrigerantProtocol.MidPoint : GlideRefrigerantProtocol.DewPoint;

            return theOpConditions;
        }

        private void PopulateTableArrays(TableObject table, bool[] requiredOutput, ref double[,] capacity, ref double[,] power, ref double[,] current, ref double[,] massFlow, ref double[,] heatReject, ref double[,] condTemp, ref int[,] errorCode)
        {
            // The five main outputs are filled first; condTemp then gets the same layout, sized by
            // capacity.
            this.PopulateTableArrays(table, requiredOutput, ref capacity, ref power, ref current, ref massFlow, ref heatReject, ref errorCode);
            if (requiredOutput[(int)TableRequestType.CondTemp])
            {
                // Sizes come from capacity, first dimension columns and second rows, so condTemp
                // must be at least that large when requested.
                int colCount = capacity.GetLength(0);
                int rowCount = capacity.GetLength(1);
                if (table != null)
                {
                    for (int colIndex = 0; colIndex < colCount; colIndex++)
                    {
                        for (int rowIndex = 0; rowIndex < rowCount; rowIndex++)
                        {
                            if (colIndex != 0 || rowIndex != 0)
                            {
                                // Heading cells are copied unconverted; data cells are converted
                                // from SI into table.units before rounding.
                                if (colIndex == 0 && rowIndex <= table.theRows.Count)
                                    condTemp[0, rowIndex] = table.theRows[rowIndex - 1].rowHead;
                                if (rowIndex == 0 && colIndex <= table.columnHeads.Count)
                                    condTemp[colIndex, 0] = table.columnHeads[colIndex - 1];
                                if (colIndex > 0 && colIndex <= table.columnHeads.Count && rowIndex > 0 && rowIndex <= table.theRows.Count)
                                    condTemp[colIndex, rowIndex] = Rounding.KRound(UnitConversions.ConvertFromSI(table.theRows[rowIndex - 1].GetData(colIndex - 1, Params.CondTemp), Params.CondTemp, table.units), Params.CondTemp);
                            }
                        }
                    }
                }
            }
        }

        private void PopulateTableArrays(TableObject table, bool[] requiredOutput, ref double[,] capacity, ref double[,] power, ref double[,] current, ref double[,] massFlow, ref double[,] heatReject, ref int[,] errorCode)
        {
            // Layout shared by every output: [column, row], with [0,0] unused, column 0 holding
            // row headings, row 0 holding column headings and [c, r] holding table row r-1, column
            // c-1. Example: capacity [4,3] with a 5-column, 2-row table fills columns 1-3 and rows
            // 1-2, leaving table columns 4 and 5 out. Every requested array must be at least as
            // large as capacity.
            int colCount = capacity.GetLength(0);
            int rowCount = capacity.GetLength(1);
            // A null table leaves every array as passed.
            if (table != null)
            {
                for (int colIndex = 0; colIndex < colCount; colIndex++)
                {
                    for (int rowIndex = 0; rowIndex < rowCount; rowIndex++)
                    {
                        if (colIndex != 0 || rowIndex != 0)
                        {
                            // The bounds checks skip cells beyond the table, so oversized arrays
                            // keep their passed-in values there.
                            if (colIndex == 0 && rowIndex <= table.theRows.Count)
                                this.PopulateRowHeader(table, rowIndex, requiredOutput, ref capacity, ref power, ref current, ref massFlow, ref heatReject, ref errorCode);
                            if (rowIndex == 0 && colIndex <= table.columnHeads.Count)
                                this.PopulateColumnHeader(table, colIndex, requiredOutput, ref capacity, ref power, ref current, ref massFlow, ref heatReject, ref errorCode);
                            if (colIndex > 0 && colIndex <= table.columnHeads.Count && rowIndex > 0 && rowIndex <= table.theRows.Count)
                                this.PopulateTableCell(table, rowIndex, colIndex, requiredOutput, ref capacity, ref power, ref current, ref massFlow, ref heatReject, ref errorCode);
                        }
                    }
                }
            }
        }

        private void PopulateRowHeader(TableObject table, int row, bool[] requiredOutput, ref double[,] capacity, ref double[,] power, ref double[,] current, ref double[,] massFlow, ref double[,] heatReject, ref int[,] errorCode)
        {
            // Row headings are written as-is, without the unit conversion applied to data cells.
            if (requiredOutput[(int)TableRequestType.Capacity])
                capacity[0, row] = table.theRows[row - 1].rowHead;
            if (requiredOutput[(int)TableRequestType.Current])
                current[0, row] = table.theRows[row - 1].rowHead;
            if (requiredOutput[(int)TableRequestType.Power])
                power[0, row] = table.theRows[row - 1].rowHead;
            if (requiredOutput[(int)TableRequestType.MassFlow])
                massFlow[0, row] = table.theRows[row - 1].rowHead;
            if (requiredOutput[(int)TableRequestType.HeatRejection])
                heatReject[0, row] = table.theRows[row - 1].rowHead;
        }

        private void PopulateColumnHeader(TableObject table, int column, bool[] requiredOutput, ref double[,] capacity, ref double[,] power, ref double[,] current, ref double[,] massFlow, ref double[,] heatReject, ref int[,] errorCode)
        {
            // Every requested output gets the same column heading, also unconverted.
            if (requiredOutput[(int)TableRequestType.Capacity])
                capacity[column, 0] = table.columnHeads[column - 1];
            if (requiredOutput[(int)TableRequestType.Current])
                current[column, 0] = table.columnHeads[column - 1];
            if (requiredOutput[(int)TableRequestType.Power])
                power[column, 0] = table.columnHeads[column - 1];
            if (requiredOutput[(int)TableRequestType.MassFlow])
                massFlow[column, 0] = table.columnHeads[column - 1];
            if (requiredOutput[(int)TableRequestType.HeatRejection])
                heatReject[column, 0] = table.columnHeads[column - 1];
        }

        private void PopulateTableCell(TableObject table, int row, int column, bool[] requiredOutput, ref double[,] capacity, ref double[,] power, ref double[,] current, ref double[,] massFlow, ref double[,] heatReject, ref int[,] errorCode)
        {
            // A cell whose error is Major or worse keeps whatever value the caller passed in for
            // every output. Its error code is still written when requiredOutput[5] is set, the
            // error-code slot that TableRequestType has no member for.
            bool isMajor = table.theRows[row - 1].ErrorNumber(column - 1) >= ErrorCode.Major;
            // Each value is converted from SI into table.units, then rounded with KRound for that
            // parameter.
            if (requiredOutput[(int)TableRequestType.Capacity] && isMajor == false)
                capacity[column, row] = Rounding.KRound(UnitConversions.ConvertFromSI(table.theRows[row - 1].GetData(column - 1, Params.Capacity), Params.Capacity, table.units), Params.Capacity);
            if (requiredOutput[(int)TableRequestType.Current] && isMajor == false)
                current[column, row] = Rounding.KRound(UnitConversions.ConvertFromSI(table.theRows[row - 1].GetData(column - 1, Params.Current), Params.Current, table.units), Params.Current);
            if (requiredOutput[(int)TableRequestType.Power] && isMajor == false)
                power[column, row] = Rounding.KRound(UnitConversions.ConvertFromSI(table.theRows[row - 1].GetData(column - 1, Params.Power), Params.Power, table.units), Params.Power);
            if (requiredOutput[(int)TableRequestType.MassFlow] && isMajor == false)
                massFlow[column, row] = Rounding.KRound(UnitConversions.ConvertFromSI(table.theRows[row - 1].GetData(column - 1, Params.MassFlow), Params.MassFlow, table.units), Params.MassFlow);
            if (requiredOutput[(int)TableRequestType.HeatRejection] && isMajor == false)
                heatReject[column, row] = Rounding.KRound(UnitConversions.ConvertFromSI(table.theRows[row - 1].GetData(column - 1, Params.HeatRejection), Params.HeatRejection, table.units), Params.HeatRejection);
            if (requiredOutput[5])
                errorCode[column, row] = (int)ApiErrorHandling.GetApiErrorCode(table.theRows[row - 1].ErrorNumber(column - 1));
        }

        private void GetCompressorTables ( string compModelName, int refrigCode, int powSupCode, bool tempMidpoint, bool suctionSGR, double suctionRetGasTemp, double subcooling, ref float freqLoad,
            ref bool[] requiredOutput, ref double[,] capacity, ref double[,] power, ref double[,] current, ref double[,] massFlow, ref double[,] heatReject, ref int[,] errorCode )
        {
            // Same validation order as CURating: refrigerant, then supply, then model.
            Refrigerant refrigerant = this._data.GetRefrigerantByIndex(refrigCode);
            if (refrigerant == null)
            {
                ApiErrorHandling.SetErrorCode(ErrorCode.NoSuchRefrigerant, ref errorCode);
                return;
            }

            PowerSupply powerSupply = this._data.GetPowerSupplyByIndex(powSupCode);
            if (powerSupply == null)
            {
                ApiErrorHandling.SetErrorCode(ErrorCode.NoSuchPowerSupply, ref errorCode);
                return;
            }

            // If no plain compressor matches, an HLR condensing unit with this name is rated
            // through its inner compressor, with refrigerant and supply compared using == against
            // the instances just looked up.
            Compressor selectedCompressor = this._data.GetCompressorByName(compModelName, refrigerant, powerSupply);
            if (selectedCompressor == null)
            {
                CondensingUnit condensingUnit = this._data.CondensingUnits.FirstOrDefault(u => u.modelName == compModelName && u.refrigerant == refrigerant && u.powerSupply == powerSupply && u.isHlr);
                selectedCompressor = condensingUnit?.comp;
            }

            if (selectedCompressor == null)
            {
                // Narrowing follows CURating: a compressor with this name and refrigerant index
                // means only the supply is wrong.
                if (this._data.Compressors.Any(c => (c.modelName == compModelName && c.refrigerant.index == refrigCode)))
                    ApiErrorHandling.SetErrorCode(ErrorCode.NoSuchPowerSupply, ref errorCode);
                else
                    ApiErrorHandling.SetErrorCode(ErrorCode.NoSuchModel, ref errorCode);
                return;
            }

            OpConditions opConditions = this.GetOpConditions(suctionSGR, suctionRetGasTemp, subcooling, tempMidpoint);
            // Digital is checked before variable speed: freqLoad is a loading percentage,
            // truncated to int, for digital compressors and a speed in Hz for variable-speed ones;
            // fixed-capacity compressors get -1 written back through the ref.
            if (selectedCompressor.isDigital())
                opConditions.percentLoaded = (int)freqLoad;
            else if (selectedCompressor.isVariableSpeed())
                opConditions.SpeedHz = freqLoad;
            else
                freqLoad = -1;

            TableManager tableManager = new TableManager();
            // Same custom-table rule as CURating, applied to compressor tables.
            CustomTableModel customTable = Helpers.GetCustomTable(capacity, MeasurementUnits.SI);
            TableObject theResult;
            if (customTable != null)
                theResult = tableManager.SelectTableData(selectedCompressor, ProductGroup.Compressors, opConditions, MeasurementUnits.SI, customTable);
            else
                theResult = tableManager.SelectTableData(selectedCompressor, ProductGroup.Compressors, opConditions, MeasurementUnits.SI);

            this.PopulateTableArrays(theResult, requiredOutput, ref capacity, ref power, ref current, ref massFlow, ref heatReject, ref errorCode);
        }

        private void GetCompressorRating ( int ID, ref string name, int @ref, int sup, double evap, double cond, bool ismid, bool isSGR, double sgr, double cool, ref float freqload,
                       ref double cap, ref double pel, ref double i, ref double mf, ref double hr, ref double hc,
                       ref double imf, ref double tsi, ref double psi, ref double eco, ref double lo, ref double distT, ref short error )
        {
            // A non-zero ID is matched on nonUniqueId, then on an HLR unit's index, and the name
            // is not consulted even if the ID is unknown; a zero ID with a blank name leaves
            // nothing to find.
            Compressor compressor = null;
            if ( ID != 0 )
            {
                compressor = this._data.GetCompressorByNonUniqueId(ID);
                if ( compressor == null )
                {
                    CondensingUnit condensingUnit = this._data.CondensingUnits.FirstOrDefault(u => u.index == ID && u.isHlr);
                    compressor = condensingUnit?.comp;
                }
            }
            else if ( !String.IsNullOrWhiteSpace ( name ) )
            {
                Refrigerant refrigerant = this._data.GetRefrigerantByIndex(@ref);
                if ( refrigerant == null )
                {
                    error = (short)ErrorCode.NoSuchRefrigerant;
                    return;
                }

                PowerSupply powerSupply = this._data.GetPowerSupplyByIndex(sup);
                if ( powerSupply == null )
                {
                    error = (short)ErrorCode.NoSuchPowerSupply;
                    return;
                }

                compressor = this._data.GetCompressorByName(name, refrigerant, powerSupply);
                if ( compressor == null )
                {
                    // The ref parameter is copied into a local because a lambda cannot capture a
                    // ref parameter.
                    string modelName = name;
                    CondensingUnit condensingUnit = this._data.CondensingUnits.FirstOrDefault(u => u.modelName == modelName && u.refrigerant == refrigerant && u.powerSupply == powerSupply && u.isHlr);
                    compressor = condensingUnit?.comp;
                }
            }

            if ( compressor == null )
            {
                error = (short)ErrorCode.NoSuchModel;
                return;
            }
            // The catalogue name is written back, so a caller who looked up by ID also gets the
            // model name.
            name = compressor.modelName;

            OpConditions op;
            // CO2 is rated from a condensing pressure; cond at or above the critical pressure
            // selects transcritical conditions, so cond 90 against critPress 70 is transcritical
            // and cond 60 is not.
            if ( compressor.refrigerant.isCO2 )
                op = this.GetR744OpConditions(evap, cond, isSGR, sgr, cool, ismid, cond >= compressor.refrigerant.critPress);
            else
                op = this.GetOpConditions(evap, cond, isSGR, sgr, cool, ismid);

            // Variable speed is checked before digital here, the reverse of GetCompressorTables;
            // the value is stored on both the conditions and the compressor, and for
            // fixed-capacity compressors freqload is reset to -1 for the caller.
            if(compressor.isVariableSpeed())
            {
                op.SpeedHz = freqload;
                compressor.RequiredHzSpeed = freqload;
            }
            else if ( compressor.isDigital() )
            {
                op.percentLoaded = (int)freqload;
                compressor.requiredLoading = (int)freqload;
            }
            else
                freqload = -1;

            // The cycle is computed for the compressor's refrigerant before calculate runs on
            // these conditions.
            op.calculateCycle(compressor.refrigerant);
            ErrorCode code = compressor.calculate(op, ProductClass.Compressor, false);

            // The internal code is mapped through GetApiErrorCode, unlike the raw codes stored for
            // lookup failures above.
            error = (short)ApiErrorHandling.GetApiErrorCode(code);

            // Below Major the main outputs are written; Major or worse leaves every output with
            // the caller's values.
            if ( code < ErrorCode.Major )
            {
                cap = Rounding.KRound(compressor.getValue(Params.Capacity), Params.Capacity);
                pel = Rounding.KRound(compressor.getValue(Params.Power), Params.Power);
                i = Rounding.KRound(compressor.getValue(Params.Current), Params.Current);
                mf = Rounding.KRound(compressor.getValue(Params.MassFlow), Params.MassFlow);
                hr = Rounding.KRound(compressor.getValue(Params.HeatRejection), Params.HeatRejection);
                hc = Rounding.KRound(compressor.getValue(Params.HeatingCapacity), Params.HeatingCapacity);
                distT = Rounding.KRound(compressor.getValue(Params.DischargeTemp), Params.DischargeTemp);

                // The five injection outputs are written only for EVI compressors; others keep
                // whatever the caller passed.
                if ( compressor.isEVI() )
                {
                    imf = Rounding.KRound(compressor.getValue(Params.InjectionMassFlow), Params.InjectionMassFlow);
                    tsi = Rounding.KRound(compressor.getValue(Params.TsiDew), Params.TsiDew);
                    psi = Rounding.KRound(compressor.getValue(Params.IntermediatePressure), Params.IntermediatePressure);
                    eco = Rounding.KRound(compressor.getValue(Params.SubcoolerCapacity), Params.SubcoolerCapacity);
                    lo = Rounding.KRound(compressor.getValue(Params.LiquidTemp), Params.LiquidTemp);
                }
            }
        }
    }
}
