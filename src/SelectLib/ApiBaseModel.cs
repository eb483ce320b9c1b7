/*
 * Wraps one selected refrigeration model for the API: it holds the model's identity and capability
 * flags, plus flags that mark results as stale. Its protected helpers work like cursors over the
 * model's lists. Each takes a ref index and fills its out values from the item at that position,
 * then moves the index on by one. If the model is null or the index is out of range, it sets the
 * index to -1 and clears the outputs, so a caller loops until it sees -1. The table helpers copy a
 * computed TableObject into an array the caller supplies, indexed [column,row], with headers in
 * row 0 and column 0.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BrireBex.Concrete;
using BrireBex.SelectObjects;
using BrireBex.Abstract;
using BrireBex;

namespace SelectLib
{
    /// <summary>
    /// Holds the state shared by the API model wrappers. Derived classes resolve the live model and
    /// pass it into these helpers.
    /// </summary>
    public class ApiBaseModel
    {
        /// <summary>
        /// Language lookup used by FindTechnicalData and FindAccessory to translate header and item
        /// keys into the current language.
        /// </summary>
        protected ILanguageProvider _language;
        public int Index { get; internal set; }
        public string Name { get; internal set; }
        public int RefrigerantId { get; internal set; }
        public int PowerSupplyId { get; internal set; }
        public int FamilyId { get; internal set; }
        public bool IsEvi { get; internal set; }

        public bool IsTranscritical { get; internal set; }

        public bool IsVariableSpeed { get; internal set; }

        public bool IsVariableLoad { get; internal set; }

        /// <summary>
        /// Staleness flags for derived classes. ApiCompressor checks UpdateRequired before it
        /// returns results, and checks TableUpdateRequired before it returns tables.
        /// </summary>
        internal bool UpdateRequired { get; set; }
        internal bool TableUpdateRequired { get; set; }

        internal bool IsCO2 { get; set; }

        internal ApiBaseModel()
        {
            _language = LanguageProvider.GetInstance(ApiLanguageDataProvider.Instance);
        }
        /// <summary>
        /// Gives one motor code per call. ampsFactor is the code's current factor relative to the
        /// model's native motor code, rounded to two decimals with "." as separator. Example: a
        /// model with 3 codes and index 2 fills from MotorCodes[2] and leaves index at 3; the next
        /// call finds 3 out of range, so it returns -1 and nulls.
        /// </summary>
        protected void FindMotorCode(BaseModel model, ref int index, out string code, out string powerSupply, out string nominalVoltage, out string dolConnection, out string startConnection, out string ampsFactor)
        {
            if (model != null && index >= 0 && index < model.MotorCodes.Count)
            {
                MotorCode mCode = model.MotorCodes[index];
                code = mCode.name;
                powerSupply = mCode.description;
                nominalVoltage = mCode.value;
                startConnection = mCode.connect;
                dolConnection = mCode.online;
                ampsFactor = mCode.currentFactor(model.NativeMotorCode).ToRoundedString(2, ".");
                index++;
            }
            else
            {
                index = -1;
                code = null;
                powerSupply = null;
                nominalVoltage = null;
                dolConnection = null;
                startConnection = null;
                ampsFactor = null;
            }
        }
        /// <summary>
        /// The electrical and mechanical lists are joined again on every call, electrical first, so
        /// one index runs across both. Example: with 4 electrical and 3 mechanical items, index 5
        /// reads the second mechanical item, and category is Mechanical because 5 is not below 4.
        /// </summary>
        protected void FindTechnicalData(BaseModel model, ref int index, out string headerKey, out int category, out string name, out string value)
        {
            if (model != null)
            {
                List<TechItem> items = new List<TechItem>();
                items.AddRange(model.ElectricalData);
                items.AddRange(model.MechanicalData);

                if (index >= 0 && index < items.Count)
                {
                    TechItem item = items[index];
                    // The header key is returned untranslated too, so the caller can do its own
                    // lookup. A null Header gives just the "TechData" prefix.
                    headerKey = $"TechData{item.Header?.Index}";
                    name = _language.GetTranslatedWord(_language.CurrentLanguage, headerKey);
                    value = item.Name;
                    category = index < model.ElectricalData.Count ? (int)TechDataCategory.Electrical : (int)TechDataCategory.Mechanical;
                    index++;
                    return;
                }
            }
            // Reached when the model is null or the index is past the joined list. The -1 tells
            // the caller the enumeration is over.
            index = -1;
            category = -1;
            headerKey = null;
            name = null;
            value = null;
        }

        /// <summary>
        /// Works like FindTechnicalData over included accessories followed by optional ones. name
        /// translates the header key and value translates the item's own TransKey. Both keys are
        /// prefixed with "Acc" and returned raw.
        /// </summary>
        protected void FindAccessory(BaseModel model, ref int index, out string headerKey, out string transKey, out int category, out string name, out string value)
        {
            if (model != null)
            {
                List<TechItem> items = new List<TechItem>();
                items.AddRange(model.AccessoriesIncluded);
                items.AddRange(model.AccessoriesOptional);
                if (index >= 0 && index < items.Count)
                {
                    TechItem item = items[index];
                    headerKey = $"Acc{item.Header?.Index}";
                    transKey = $"Acc{item.TransKey}";
                    name = _language.GetTranslatedWord(_language.CurrentLanguage, headerKey);
                    value = _language.GetTranslatedWord(_language.CurrentLanguage, transKey);
                    category = index < model.AccessoriesIncluded.Count ? (int)AccessoryCategory.Included : (int)AccessoryCategory.Optional;
                    index++;
                    return;
                }
            }
            index = -1;
            category = -1;
            headerKey = null;
            transKey = null;
            name = null;
            value = null;
        }

        /// <summary>
        /// Steps through the envelopes for the given load percentage. A variable-speed envelope is
        /// first narrowed to the one for the given speed. If that gives null, the method takes the
        /// reset path as if the index were out of range. On that path the points array is left as
        /// it was.
        /// </summary>
        protected void GetEnvelope(Compressor compressor, int percentLoaded, double speed, ref int index, out int envelopeType, out bool isSGR, out double sgrOrSuperheatValue, out int numberOfPoints, ref double[,] points)
        {
            if (compressor != null)
            {
                List<Envelope> envelopes = compressor.EnvelopeList(percentLoaded);

                if (index > -1 && index < envelopes.Count)
                {
                    Envelope env = envelopes[index];
                    if (env is VariableEnvelope)
                    {
                        env = env.getSpeedEnvelope(speed);
                    }
                    if (env != null)
                    {
                        
                        envelopeType = env.header.control;
                        isSGR = env.header.SGR;
                        sgrOrSuperheatValue = env.header.gastemp;
                        // Reports the full point count even when the array is too small. This lets
                        // the caller size an array and call again.
                        numberOfPoints = env.envMin.Count + env.envMax.Count;

                        int count = 0;
                        // The minimum boundary goes in with cond ascending and the maximum
                        // boundary with cond descending, so the points trace the outline in one
                        // direction. Example: 5 min points, 4 max points and a 6x2 array give
                        // numberOfPoints 9. Rows 0-4 hold the min points, row 5 holds the max
                        // point with the highest cond, and the rest are dropped.
                        foreach (EnvPoint pt in env.envMin.OrderBy(p => p.cond))
                        {
                            if (count < points.GetLength(0))
                            {
                                if (points.GetLength(1) > 0)
                                {
                                    // Column 0 holds cond and column 1 holds evap. Any further
                                    // columns are not touched.
                                    points[count, 0] = pt.cond;
                                }
                                if (points.GetLength(1) > 1)
                                {
                                    points[count, 1] = pt.evap;
                                }
                            }
                            // The count goes up even when a point is not stored, so later points
                            // are skipped and not written out of bounds.
                            count++;
                        }
                        foreach (EnvPoint pt in env.envMax.OrderByDescending(p => p.cond))
                        {
                            if (count < points.GetLength(0))
                            {
                                if (points.GetLength(1) > 0)
                                {
                                    points[count, 0] = pt.cond;
                                }
                                if (points.GetLength(1) > 1)
                                {
                                    points[count, 1] = pt.evap;
                                }
                            }
                            count++;
                        }
                        index++;
                        return;
                    }
                }
            }
            
            index = -1;
            envelopeType = -1;
            isSGR = false;
            sgrOrSuperheatValue = 0.0;
            numberOfPoints = 0;
        }

        /// <summary>
        /// Fills only cells with both column and row above 0, so row 0 and column 0 keep whatever
        /// the caller put there. Cell [c,r] is the API error code for theRows[r-1] at column c-1.
        /// Cells beyond the table's column values or rows are left unchanged.
        /// </summary>
        protected void PopulateErrorTableArray(BrireBex.SelectObjects.TableObject table, ref int[,] output)
        {
            int outputColumns = output.GetLength(0);
            int outputRows = output.GetLength(1);
            for (int row = 0; row < outputRows; row++)
            {
                for (int col = 0; col < outputColumns; col++)
                {
                    if (col > 0 && row > 0 && col <= table.columnValues.Count && row <= table.theRows.Count)
                    {
                        output[col, row] = (int)ApiErrorHandling.GetApiErrorCode(table.theRows[row - 1].ErrorNumber(col - 1));
                    }
                }
            }
        }

        /// <summary>
        /// Lays the table out in the caller's array, whose first dimension is columns. Example: a
        /// table with 3 column heads and 2 rows, copied into a [4,3] array, fills [1..3,0] with
        /// column heads, [0,1..2] with row heads and [1..3,1..2] with values. A null table or any
        /// surplus entry leaves the array unchanged.
        /// </summary>
        protected void PopulateTableArray(BrireBex.SelectObjects.TableObject table, int requiredOutput, ref double[,] output)
        {
            int outputColumns = output.GetLength(0);
            int outputRows = output.GetLength(1);
            if (table != null)
            {
                for (int row = 0; row < outputRows; row++)
                {
                    for (int col = 0; col < outputColumns; col++)
                    {
                        if (row == 0 && col == 0)
                        {
                            // The corner cell has no header and no value, so it is kept as given.
                            continue;
                        }
                        else if (col == 0 && row <= table.theRows.Count)
                        {
                            PopulateRowHeader(table, row, ref output);
                        }
                        else if (row == 0 && col <= table.columnHeads.Count)
                        {
                            PopulateColumnHeader(table, col, ref output);
                        }
                        else if(col > 0 && col <= table.columnHeads.Count && row > 0 && row <= table.theRows.Count)
                        {
                            // requiredOutput arrives as an int and is cast to ApiResultType here,
                            // before the Params mapping.
                            PopulateTableCell(table, row, col, (ApiResultType)requiredOutput, ref output);
                        }
                    }
                }
            }
        }

        private void PopulateRowHeader(TableObject table, int row, ref double[,] output)
        {
            output[0, row] = table.theRows[row - 1].rowHead;
        }

        private void PopulateColumnHeader(TableObject table, int column, ref double[,] output)
        {
            output[column, 0] = table.columnHeads[column - 1];
        }

        /// <summary>
        /// Maps the API result type to the internal parameter. Any unlisted type falls back to
        /// ErrorCode, the same as the ErrorCode case.
        /// </summary>
        private Params GetParamsForRequiredOutput(ApiResultType resultType)
        {
            switch (resultType)
            {
                case ApiResultType.Capacity:
                    return Params.Capacity;
                case ApiResultType.CondensingTemp:
                    return Params.CondTemp;
                case ApiResultType.Current:
                    return Params.Current;
                case ApiResultType.HeatRejection:
                    return Params.HeatRejection;
                case ApiResultType.MassFlow:
                    return Params.MassFlow;
                case ApiResultType.ErrorCode:
                    return Params.ErrorCode;
                case ApiResultType.Power:
                    return Params.Power;
                default:
                    return Params.ErrorCode;
            }
        }

        /// <summary>
        /// A cell whose error number is FirstFatalError or higher becomes 0. Any other cell is
        /// converted from SI into the table's own units and rounded by that parameter's rule.
        /// </summary>
        private void PopulateTableCell(TableObject table, int row, int column, ApiResultType requiredOutput, ref double[,] output)
        {
            bool isError = table.theRows[row - 1].ErrorNumber(column - 1) >= ErrorCode.FirstFatalError;
            Params outputParams = GetParamsForRequiredOutput(requiredOutput);
            if (!isError)
            {
                output[column, row] = Rounding.KRound(UnitConversions.ConvertFromSI(table.theRows[row - 1].GetData(column - 1, outputParams), outputParams, table.units), outputParams);
            }
            else
            {
                output[column, row] = 0;
            }
        }

    }
}
