using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using BrireBex.Abstract;
using BrireBex.Concrete;
using BrireBex.Models;
using BrireBex.SelectObjects;
using FileReader.Concrete;
using BrireBex;

/*****************************************************************************************
 * API: SELECT-A-LINE
 * SelectLib.dll = C#.net Producer API wrapper library
 *
 * SelectBase References:
 * BrireBex.dll = main logic library
 * FileReader.dll = file readers
 *
 *****************************************************************************************/

namespace SelectLib
{
    /// <summary>
    /// This is the main API class that holds all the calcultion logic and
    /// initializes the Compressor and CondensingUnit classes
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    internal class Api : IAPI
    {
        #region Fields

        /// <summary>
        /// The language provider interface
        /// </summary>
        private ILanguageProvider _language;

        /// <summary>
        /// Instance of the Select data manager
        /// </summary>
        private ISelectDataManager _data;

        /// <summary>
        /// The backing field for the opConditions
        /// </summary>
        private OpConditions _opConditions;

        /// <summary>
        /// The backing field for the compressor
        /// </summary>
        private Compressor _compressor;

        /// <summary>
        /// The backing field for the cond unit
        /// </summary>
        private CondensingUnit _condensingUnit;

        /// <summary>
        /// A reference to ALine.API.Compressor
        /// </summary>
        private ApiCompressor _apiCompressor;

        /// <summary>
        /// A reference to ALine.API.CondensingUnit
        /// </summary>
        private ApiCondensingUnit _apiCondensingUnit;

        /// <summary>
        /// Placeholder reference to make calls to ALine.API.OpConditions
        /// </summary>
        private ApiOpConditions _apiOpConditions;

        /// <summary>
        /// Placeholder reference to make calls to Brirebex.TableManager
        /// </summary>
        private TableManager _tableManager;

        #endregion Fields

        #region Constructors/destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="Api"/> class.
        /// </summary>
        private Api()
        {
            _language = LanguageProvider.GetInstance(ApiLanguageDataProvider.Instance);
            _apiOpConditions = ApiOpConditions.GetOpConditions();
            // Any change the client makes to the operating conditions marks every cached result as
            // stale.
            _apiOpConditions.OpConditionsUpdated += apiOpConditions_OpConditionsUpdated;
            _apiCompressor = ApiCompressor.GetCompressor();
            _apiCondensingUnit = ApiCondensingUnit.GetCondensingUnit();

            // Get a reference of this API class to the provided fields
            _apiCompressor.Api = this;
            _apiCondensingUnit.Api = this;
            _apiOpConditions.Api = this;

            // SelectData.Instance is shared, while the data manager, table manager and conditions
            // belong to this Api instance.
            _data = new SelectDataManager(SelectData.Instance);
            _tableManager = new TableManager();
            _opConditions = new OpConditions();
            _compressor = null;
            _condensingUnit = null;

            // Builds the initial _opConditions without calculating a cycle. It runs before Units
            // is assigned below, so the conversions use default(MeasurementUnits).
            UpdateOperatingConditions(null);
            SetFirstAvailableLanguage();
            Units = MeasurementUnits.SI;
        }

        /// <summary>
        /// Handles the OpConditionsUpdated event of the apiOpConditions control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void apiOpConditions_OpConditionsUpdated(object sender, EventArgs e)
        {
            // No recalculation happens here; work is deferred until the flags are next read.
            SetUpdateRequired();
        }

        #endregion Constructors/destructors

        #region Methods

        /// <summary>
        /// Sets the update required for cooling capacity, power input, and COP
        /// </summary>
        private void SetUpdateRequired()
        {
            // The condensing unit has no polynomial flag; polynomials exist only for the
            // compressor.
            _apiCompressor.UpdateRequired = true;
            _apiCompressor.TableUpdateRequired = true;
            _apiCompressor.PolynomialUpdateRequired = true;

            _apiCondensingUnit.UpdateRequired = true;
            _apiCondensingUnit.TableUpdateRequired = true;
        }

        /// <summary>
        /// Factory method for getting an Api instance in a static context.
        /// </summary>
        /// <returns></returns>
        internal static Api GetApi()
        {
            return new Api();
        }

        #endregion Methods

        #region interface

        #region properties

        /// <summary>
        /// Active compressor
        /// </summary>
        /// <value>
        /// The active compressor.
        /// </value>
        public ICompressor ActiveCompressor
        {
            get
            {
                return _apiCompressor;
            }
        }

        /// <summary>
        /// Active condensing unit
        /// </summary>
        /// <value>
        /// The active condensing unit.
        /// </value>
        public ICondensingUnit ActiveCondensingUnit
        {
            get
            {
                return _apiCondensingUnit;
            }
        }

        /// <summary>
        /// Operating conditions
        /// </summary>
        public IApiOpConditions OpConds
        {
            get
            {
                return _apiOpConditions;
            }
        }

        /// <summary>
        /// Selected language
        /// </summary>
        public string SelectedLanguage
        {
            get
            {
                // Default languange is en
                return _language?.CurrentLanguage ?? "en";
            }

            internal set
            {
                // Without a language provider the assignment is silently dropped and the getter
                // keeps returning "en".
                if (_language != null)
                {
                    _language.CurrentLanguage = value;
                }
            }
        }

        /// <summary>
        /// Selected measurement units
        /// </summary>
        internal MeasurementUnits Units
        {
            get;
            private set;
        }

        /// <summary>
        /// Selected measurement units
        /// </summary>
        public int SelectedMeasurementUnits
        {
            get
            {
                return (int)Units;
            }
        }

        #endregion properties

        #region methods

        /// <summary>
        /// Sets the language
        /// </summary>
        /// <param name="twoLetterIsoLanguageCode">The two letter iso language code.</param>
        public void SetLanguage(string twoLetterIsoLanguageCode)
        {
            // Codes not in the available list are ignored, and the old language stays. The match
            // is an exact, case-sensitive string comparison.
            var availableLanguages = _language.GetAvailableLanguages();

            if (availableLanguages.Any(l => l.Code == twoLetterIsoLanguageCode))
            {
                SelectedLanguage = twoLetterIsoLanguageCode;
            }
        }

        /// <summary>
        /// Sets the measurement units.
        /// </summary>
        /// <param name="measurementUnits">The measurement unit.</param>
        public void SetMeasurementUnits(int measurementUnits)
        {
            try
            {
                // Casting an int to an enum does not throw, so any value is stored as given.
                // Changing units does not set the update-required flags.
                Units = (MeasurementUnits)measurementUnits;
            }
            catch { }
        }

        /// <summary>
        /// Makes the selected compressor as active.
        /// </summary>
        /// <param name="webId">The web id.</param>
        public void SetActiveCompressorById(int webId)
        {
            // The web id is used directly as the data manager's lookup index.
            _compressor = _data.GetCompressorByIndex(webId);
            SetActiveCompressor(_compressor);
        }

        /// <summary>
        /// Makes the selected compressor as active.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="refrigerantId">The refrigerant id.</param>
        /// <param name="powerSupplyId">The power supply id.</param>
        /// <param name="familyId">The family id.</param>
        public void SetActiveCompressorByName(string name, int refrigerantId, int powerSupplyId, int familyId)
        {
            // An exact, case-sensitive name match; the first duplicate wins. With no match, null
            // is passed on and the wrapper fields reset to -1 and "Not Set".
            _compressor = _data.Compressors.
                FirstOrDefault(c => c.modelName == name
                && c.refrigerant?.index == refrigerantId
                && c.powerSupply?.index == powerSupplyId
                && c.family?.index == familyId);

            SetActiveCompressor(_compressor);
        }

        /// <summary>
        /// Makes the selected cond unit as active.
        /// </summary>
        /// <param name="webId">The web id.</param>
        public void SetActiveCondensingUnitById(int webId)
        {
            // A null result passes the cast. A non-null object that is not a CondensingUnit throws
            // InvalidCastException.
            _condensingUnit = (CondensingUnit)_data.GetCondensingUnitByIndex(webId);
            SetActiveCondensingUnit(_condensingUnit);
        }

        /// <summary>
        /// Makes the selected cond unit as active.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="refrigerantId">The refrigerant id.</param>
        /// <param name="powerSupplyId">The power supply id.</param>
        /// <param name="familyId">The family id.</param>
        public void SetActiveCondensingUnitByName(string name, int refrigerantId, int powerSupplyId, int familyId)
        {
            _condensingUnit = _data.CondensingUnits.
                FirstOrDefault(c => c.modelName == name
                && c.refrigerant?.index == refrigerantId
                && c.powerSupply?.index == powerSupplyId
                && c.family?.index == familyId);

            SetActiveCondensingUnit(_condensingUnit);
        }

        /// <summary>
        /// Finds an available refrigerant and sets its attributes. 
        /// </summary>
        /// <param name="index">The index requested and returned.</param>
        /// <param name="ID">The return ID.</param>
        /// <param name="name">The return name.</param>
        /// <param name="isGlide">The return is glide.</param>
        public void FindRefrigerant(ref int index, out int ID, out string name, out bool isGlide)
        {
            // These Find methods treat index as a cursor. Start at 0; each hit returns the item
            // and advances the index, and a miss sets it to -1. With 3 refrigerants, calls from 0
            // return items 0, 1 and 2, and the fourth call sets index to -1.
            if (index >= 0 && index < _data.Refrigerants.Count)
            {
                var refrigerant = _data.Refrigerants[index];
                name = refrigerant.name;
                ID = refrigerant.index;

                // Any glide value other than 'N' counts as glide, including an unset char.
                isGlide = refrigerant.glide == 'N' ? false : true;
                index++;
            }
            else
            {
                name = null;
                ID = -1;
                isGlide = false;
                index = -1;
            }
        }

        /// <summary>
        /// Finds an available power supply and sets its attributes.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="ID">The ID.</param>
        /// <param name="name">The name.</param>
        /// <param name="frequency">The frequency.</param>
        /// <param name="phases">The phases.</param>
        /// <param name="nominalVoltage">The nominal voltage.</param>
        public void FindPowerSupply(ref int index, out int ID, out string name, out int frequency, out int phases, out double nominalVoltage)
        {
            if (index >= 0 && index < _data.PowerSupplies.Count)
            {
                var powerSupply = _data.PowerSupplies[index];
                name = powerSupply.ToString();
                ID = powerSupply.index;
                // Frequency and phases pass through short before widening to int, so they are cut
                // to 16 bits.
                frequency = (short)powerSupply.frequency;
                phases = (short)powerSupply.phases;
                nominalVoltage = powerSupply.nominalVoltage;
                index++;
            }
            else
            {
                name = null;
                ID = -1;
                frequency = -1;
                phases = -1;
                nominalVoltage = -1;
                index = -1;
            }
        }

        /// <summary>
        /// Finds an available family from the product type.
        /// </summary>
        /// <param name="productType">The selected product type.</param>
        /// <param name="index">The index requested and returned.</param>
        /// <param name="ID">The return ID.</param>
        /// <param name="name">The return name.</param>
        public void FindFamily(int productType, ref int index, out int ID, out string name)
        {
            // A productType other than 0 or 1 filters on FamilyKind.Unknown.
            FamilyKind family = FamilyKind.Unknown;

            if (productType == (int)SelectionType.Compressor)
            {
                family = FamilyKind.Compressor;
            }
            if (productType == (int)SelectionType.CondensingUnit)
            {
                family = FamilyKind.CondensingUnit;
            }

            // The list is rebuilt on every call, so a cursor stays meaningful only while the
            // family data does not change between calls.
            var families = _data.Families.Where(f => f.FamilyKind == family).ToList();

            if (index >= 0 && index < families.Count)
            {
                var f = families[index];
                name = f.name;
                ID = f.index;

                index++;
            }
            else
            {
                name = null;
                ID = -1;
                index = -1;
            }
        }

        /// <summary>
        /// Finds an available language and sets its attributes.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="twoLetterIsoLanguageCode">The two letter iso language code.</param>
        public void FindAvailableLanguage(ref int index, out string twoLetterIsoLanguageCode)
        {
            var languages = _language.GetAvailableLanguages();

            if (index > -1 && index < languages.Count)
            {
                twoLetterIsoLanguageCode = languages[index].Code;
                index++;
            }
            else
            {
                index = -1;
                twoLetterIsoLanguageCode = null;
            }
        }

        /// <summary>
        /// Finds an available compressor/cond unit product and sets its attributes.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="refrigerantId">The refrigerant id.</param>
        /// <param name="powerSupplyId">The power supply id.</param>
        /// <param name="familyId">The family id.</param>
        /// <param name="systemDesign">The system design.</param>
        /// <param name="productId">The product id.</param>
        /// <param name="productType">Type of the product.</param>
        /// <param name="name">The name.</param>
        private void FindProduct(ref int index, int refrigerantId, int powerSupplyId, int familyId, int systemDesign,
            out int productId, out int productType, out string name)
        {
            // Compressors are added before condensing units, so cursor positions cover all
            // matching compressors first, then units.
            var products = new List<BaseModel>();
            products.AddRange(_data.Compressors.Where(c =>
                c.refrigerant?.index == refrigerantId &&
                c.powerSupply?.index == powerSupplyId &&
                c.family?.index == familyId));
            products.AddRange(_data.CondensingUnits.Where(c =>
                c.refrigerant?.index == refrigerantId &&
                c.powerSupply?.index == powerSupplyId &&
                c.family?.index == familyId));

            // A negative systemDesign turns the filter off; the public FindProduct overload passes
            // -1.
            if (systemDesign >= 0)
            {
                products.RemoveAll(model =>
                {
                    var compatibility = Helpers.GetCompatibleSystemDesigns(model);
                    var noDesignApplicable = Helpers.NoSystemDesignApplicable(compatibility);
                    var found = false;

                    for (int i = 0; i < compatibility.Length; i++)
                    {
                        if (compatibility[i] == systemDesign)
                        {
                            // Design 0 matches only products for which NoSystemDesignApplicable is
                            // true; a positive design matches whenever it appears in the product's
                            // list.
                            if (systemDesign > 0 || (systemDesign == 0 && noDesignApplicable))
                            {
                                found = true;
                            }
                        }
                    }

                    return !found;
                });
            }

            if (index >= 0 && index < products.Count)
            {
                var product = products[index];
                name = product.modelName;
                productId = product.index;

                // The 0/1 values match the productType that FindFamily accepts.
                if (product is Compressor)
                {
                    productType = (int)SelectionType.Compressor;
                }
                else if (product is CondensingUnit)
                {
                    productType = (int)SelectionType.CondensingUnit;
                }
                else
                {
                    productType = -1;
                }

                index++;
            }
            else
            {
                index = -1;
                productId = -1;
                productType = -1;
                name = null;
            }
        }

        /// <summary>
        /// Finds the next compressor/cond unit product and sets its attributes.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="refrigerantId">The refrigerant id.</param>
        /// <param name="powerSupplyId">The power supply id.</param>
        /// <param name="familyId">The family id.</param>
        /// <param name="productId">The product id.</param>
        /// <param name="productType">Type of the product.</param>
        /// <param name="name">The name.</param>
        public void FindProduct(ref int index, int refrigerantId, int powerSupplyId, int familyId,
            out int productId, out int productType, out string name)
        {
            FindProduct(ref index, refrigerantId, powerSupplyId, familyId, -1, out productId, out productType, out name);
        }

        /// <summary>
        /// Finds an available compressor product using the family and system design and sets its attributes.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="refrigerantId">The refrigerant id.</param>
        /// <param name="powerSupplyId">The power supply id.</param>
        /// <param name="familyId">The family id.</param>
        /// <param name="systemDesign">The system design.</param>
        /// <param name="productId">The product id.</param>
        /// <param name="productType">Type of the product.</param>
        /// <param name="name">The name.</param>
        public void FindCompressorBySystemDesign(ref int index, int refrigerantId, int powerSupplyId, int familyId, int systemDesign,
                                                  out int productId, out int productType, out string name)
        {
            // Family ids below 1000 go through here. Exactly 1000 is rejected both here and by
            // FindUnitBySystemDesign.
            if (familyId < 1000)
            {
                FindProduct(ref index, refrigerantId, powerSupplyId, familyId, systemDesign, out productId, out productType, out name);
            }
            else
            {
                index = -1;
                productId = -1;
                productType = -1;
                name = null;
            }
        }

        /// <summary>
        /// Finds an available cond unit product using the family and system design and sets its attributes. 
        /// </summary>
        /// <param name="index">The index.</param>
        /// <param name="refrigerantId">The refrigerant id.</param>
        /// <param name="powerSupplyId">The power supply id.</param>
        /// <param name="familyId">The family id.</param>
        /// <param name="systemDesign">The system design.</param>
        /// <param name="productId">The product id.</param>
        /// <param name="productType">Type of the product.</param>
        /// <param name="name">The name.</param>
        public void FindUnitBySystemDesign(ref int index, int refrigerantId, int powerSupplyId, int familyId, int systemDesign,
                                                  out int productId, out int productType, out string name)
        {
            // Only ids 1001 to 1999 are searched; all others end the enumeration at once.
            if (familyId > 1000 && familyId < 2000)
            {
                FindProduct(ref index, refrigerantId, powerSupplyId, familyId, systemDesign, out productId, out productType, out name);
            }
            else
            {
                index = -1;
                productId = -1;
                productType = -1;
                name = null;
            }
        }

        /// <summary>
        /// Gets the selected compressor percent loaded.
        /// </summary>
        internal int PercentLoaded
        {
            get { return _opConditions.percentLoaded; }
        }

        /// <summary>
        /// Gets the selected motor speed frequency.
        /// </summary>
        internal double Speed
        {
            get { return _opConditions.SpeedHz; }
        }

        /// <summary>
        /// Calculates the compressor.
        /// </summary>
        internal void CalculateCompressor()
        {
            if (_compressor != null)
            {
                var ec = UpdateOperatingConditions(_compressor);
                // Error codes are ordered, so anything at or above HardOpCondStop stops before
                // calculate. This return skips clearing UpdateRequired, so the next read tries
                // again.
                if (ec >= ErrorCode.HardOpCondStop)
                {
                    _apiCompressor.SetResults(null, null, ec);
                    return;
                }

                // matchRequirement comes from RequiredCapacity > 0 in SetOpConditions.
                ec = _compressor.calculate(_opConditions, ProductClass.Compressor, _opConditions.matchRequirement);
                _apiCompressor.SetResults(_compressor, _opConditions, ec);
            }
            else
            {
                // With no active compressor, results are cleared and reported with the
                // HighSuperheat code.
                _apiCompressor.SetResults(null, null, ErrorCode.HighSuperheat);
            }

            _apiCompressor.UpdateRequired = false;
        }

        /// <summary>
        /// Calculates the condensing unit.
        /// </summary>
        internal void CalculateCondensingUnit()
        {
            if (_condensingUnit != null)
            {
                var ec = UpdateOperatingConditions(_condensingUnit);
                if (ec >= ErrorCode.HardOpCondStop)
                {
                    _apiCondensingUnit.SetResults(null, ec);
                    return;
                }

                ec = _condensingUnit.calculate(_opConditions, ProductClass.CondUnit, _opConditions.matchRequirement, true);
                _apiCondensingUnit.SetResults(_condensingUnit, ec);
            }
            else
            {
                _apiCondensingUnit.SetResults(null, ErrorCode.HighSuperheat);
            }

            _apiCondensingUnit.UpdateRequired = false;
        }

        /// <summary>
        /// Calculates the selected compressor tables.
        /// </summary>
        /// <param name="tableArray">The table array.</param>
        internal void CalculateCompressorTables(double[,] tableArray)
        {
            // The custom table is built before the null check so SetTable receives it even when no
            // compressor is active. On every early return TableUpdateRequired stays true.
            var customTable = Helpers.GetCustomTable(tableArray, Units);

            if (_compressor != null)
            {
                var ec = UpdateOperatingConditions(_compressor);
                if (ec >= ErrorCode.HardOpCondStop)
                {
                    _apiCompressor.SetTable(customTable, null);
                    return;
                }

                var table = _tableManager.SelectTableData(_compressor, ProductGroup.Compressors, _opConditions, Units, customTable, false);

                // Stamps the result with the units it was produced in, so the wrapper can tell
                // which system the values use.
                table.units = Units;
                _apiCompressor.SetTable(customTable, table);
            }
            else
            {
                _apiCompressor.SetTable(customTable, null);
                return;
            }

            _apiCompressor.TableUpdateRequired = false;
        }

        /// <summary>
        /// Calculates the selected condensing unit tables.
        /// </summary>
        /// <param name="tableArray">The table array.</param>
        internal void CalculateCondensingUnitTables(double[,] tableArray)
        {
            if (_condensingUnit != null)
            {
                var ec = UpdateOperatingConditions(_condensingUnit);
                if (ec >= ErrorCode.HardOpCondStop)
                {
                    _apiCondensingUnit.SetResults(null, ec);
                    _apiCondensingUnit.SetTable(null, null);
                    return;
                }

                // Unlike the compressor path, the table is built only after the checks. A hard
                // stop is reported through SetResults and leaves no table.
                CustomTableModel customTable = Helpers.GetCustomTable(tableArray, Units);

                var table = _tableManager.SelectTableData(_condensingUnit, ProductGroup.CondensingUnits, _opConditions, Units, customTable, false);

                table.units = Units;
                _apiCondensingUnit.SetTable(customTable, table);
            }
            else
            {
                _apiCondensingUnit.SetTable(null, null);
                return;
            }

            _apiCondensingUnit.TableUpdateRequired = false;
        }

        /// <summary>
        /// Calculates the selected compressor polynomials.
        /// </summary>
        internal TableObject GetPolynomialsTable()
        {
            if (_compressor != null)
            {
                var ec = UpdateOperatingConditions(_compressor);
                if(ec >= ErrorCode.HardOpCondStop)
                {
                    return null;
                }

                // The polynomial run always ignores required capacity (matchRequirement false).
                // Table data is produced only when this calculation stays below HardOpCondStop;
                // otherwise null is returned.
                ec = _compressor.calculate(_opConditions, BrireBex.SelectObjects.ProductClass.Compressor, false);
                if (ec < ErrorCode.HardOpCondStop)
                {
                    // This overload takes a flag in place of a custom table.
                    // PolynomialUpdateRequired is not cleared in this method.
                    return _tableManager.SelectTableData(_compressor, ProductGroup.Compressors, _opConditions, Units, true);
                }
            }

            return null;
        }

        /// <summary>
        /// Sets the selected operatng conditions to a preset
        /// </summary>
        internal void SetOpConditionsToPreset(OpCondsPreset preset)
        {
            // Rebuilds the conditions first so the preset starts from a fresh object that already
            // carries the active product's booster settings.
            SetOpConditions();

            // Optimised mode is cleared, and the preset is always applied in SI. SetOpConditions
            // below converts it back to the selected Units for the wrapper.
            _opConditions.OptimizedPressureMode = false;
            _opConditions.SetToPreset(preset, MeasurementUnits.SI);

            _apiOpConditions.SetOpConditions(_opConditions, Units);

            // Cached results, tables and polynomials are stale once the preset changes the
            // conditions.
            SetUpdateRequired();
        }

        /// <summary>
        /// Updates the operating conditions.
        /// </summary>
        /// <param name="baseModel">The base model (cond unit or compressor)</param>
        private ErrorCode UpdateOperatingConditions(BaseModel baseModel)
        {
            var ec = ErrorCode.NoError;
            // SetOpConditions replaces _opConditions with a new object each time, so nothing from
            // an earlier calculation carries over, such as optimised pressures or a cleared
            // useBoosterCycle.
            SetOpConditions();


            // With a null model, or one with no refrigerant, no cycle is calculated, the wrapper
            // is not refreshed and NoError is returned. The constructor relies on this when it
            // passes null.
            if (baseModel?.refrigerant != null)
            {
                if (baseModel is Compressor)
                {
                    // A configuration value of 2 is rejected for compressors that are not booster
                    // compatible. Booster-compatible ones on configuration 0 or 2 must have a
                    // flash tank pressure between 30 and 60 inclusive, in SI after conversion. Any
                    // other case turns the booster cycle off.
                    if (!baseModel.IsBoosterCycleCompatible &&
                        OpConds.MultiStageCycleConfiguration == (int)ApiMultiStageCycleOption.CycleOptionBooster)
                    {
                        return ErrorCode.IncompatibleMultiStageCycle;
                    }

                    if (baseModel.IsBoosterCycleCompatible &&
                        (OpConds.MultiStageCycleConfiguration == (int)ApiMultiStageCycleOption.CycleOptionAuto ||
                         OpConds.MultiStageCycleConfiguration == (int)ApiMultiStageCycleOption.CycleOptionBooster))
                    {
                        if (_opConditions.FlashTankAbsPressure < 30 || _opConditions.FlashTankAbsPressure > 60)
                        {
                            return ErrorCode.FlashTankPressureOutOfRange;
                        }
                    }
                    else
                    {
                        _opConditions.useBoosterCycle = false;
                    }
                }

                // Condensing units check the flash tank range whenever they are booster
                // compatible, whatever MultiStageCycleConfiguration holds.
                if (baseModel is CondensingUnit)
                {
                    if (baseModel.IsBoosterCycleCompatible)
                    {
                        if (_opConditions.FlashTankAbsPressure < 30 ||
                           _opConditions.FlashTankAbsPressure > 60)
                        {
                            return ErrorCode.FlashTankPressureOutOfRange;
                        }
                    }
                    else
                    {
                        _opConditions.useBoosterCycle = false;
                    }
                }

                var compressor = baseModel as Compressor;


                // Applies only to compressors: for a condensing unit the "as Compressor" cast
                // gives null, so the condition is false. A first cycle calculation is needed
                // before GetOptimizedPressure. If it reaches HardOpCondStop, the optimised
                // pressure is not applied.
                if (_opConditions.OptimizedPressureMode && (compressor?.data?.valid_data == 6 || compressor?.data?.valid_data == 8))
                {
                    ec = _opConditions.calculateCycle(baseModel.refrigerant);
                    if (ec < ErrorCode.HardOpCondStop)
                    {
                        SetOptimizedPressure(compressor, _opConditions);
                    }
                }


                // The cycle is recalculated here in every case, so in optimised mode it reflects
                // the pressures set by SetOptimizedPressure. The error code from the first
                // calculateCycle call is replaced by this one.
                ec = _opConditions.calculateCycle(baseModel.refrigerant);
                // A condensing unit finds its own condensing side and checks its own cycle in
                // calculate, so the caller's condensing side does not stop it.
                if (baseModel is CondensingUnit)
                {
                    ec = ErrorCode.NoError;
                }
                // Outside optimised mode, OptimizedP2 is still filled in for the same compressors,
                // but the condensing pressure is left as the user entered it.
                if (!_opConditions.OptimizedPressureMode && (compressor?.data?.valid_data == 6 || compressor?.data?.valid_data == 8))
                {
                    _opConditions.OptimizedP2 = baseModel.GetOptimizedPressure(_opConditions);
                }

                _apiOpConditions.SetOpConditions(_opConditions, Units);
            }

            return ec;
        }

        /// <summary>
        /// Sets the operating conditions of the unit.
        /// </summary>
        private void SetOpConditions()
        {

            // OpConds holds values in the selected Units; every dimensioned value is converted to
            // SI here. Condensing, intermediate and flash tank pressures all convert as
            // Params.EvapPressure.
            this._opConditions = new OpConditions();

            // Evap, Cond params
            this._opConditions.CondensingPressure = UnitConversions.ConvertToSI(this.OpConds.CondensingPressure, Params.EvapPressure, Units);
            this._opConditions.CondensingTemperature = UnitConversions.ConvertToSI(OpConds.CondensingTemperature, Params.Temperature, Units);
            this._opConditions.useCondTemp = OpConds.UseCondTemp;

            this._opConditions.EvaporatingTemperature = UnitConversions.ConvertToSI(OpConds.EvaporatingTemperature, Params.Temperature, Units);
            this._opConditions.EvaporatingPressure = UnitConversions.ConvertToSI(OpConds.EvaporatingPressure, Params.EvapPressure, Units);
            this._opConditions.useEvapTemp = OpConds.UseEvapTemp;

            // Superheat
            this._opConditions.SuctionGasReturnTemperature = UnitConversions.ConvertToSI(OpConds.SuctionGasReturn, Params.Temperature, Units);
            this._opConditions.Superheat = UnitConversions.ConvertToSI(OpConds.SuctionSuperheat, Params.TempDiff, Units);
            this._opConditions.useSGR = OpConds.UseSGR;

            // Subcooling
            this._opConditions.Subcooling = UnitConversions.ConvertToSI(OpConds.Subcooling, Params.TempDiff, Units);
            this._opConditions.LiquidTemperature = UnitConversions.ConvertToSI(OpConds.LiquidTemperature, Params.Temperature, Units);
            this._opConditions.CoolGasTemperature = UnitConversions.ConvertToSI(OpConds.CoolGasTemperature, Params.Temperature, Units);
            this._opConditions.useLiq = OpConds.UseLiquidTemp;

            // Ambient
            this._opConditions.ambient = UnitConversions.ConvertToSI(OpConds.Ambient, Params.Temperature, Units);

            // Glide
            this._opConditions.RefrigerantProtocol = OpConds.IsMidPoint ? GlideRefrigerantProtocol.MidPoint : GlideRefrigerantProtocol.DewPoint;

            // Perfomance
            this._opConditions.SpeedHz = OpConds.SpeedHz;
            this._opConditions.percentLoaded = OpConds.PercentLoaded;
            this._opConditions.OptimizedPressureMode = OpConds.UseOptimizedPressure;

            // INTERMEDIATE
            this._opConditions.EviSetup = (MusselEviSetupOptions)OpConds.VapourInjSetup;
            this._opConditions.HXsh = UnitConversions.ConvertToSI(OpConds.IntermediateSuctionSuperheat , Params.TempDiff, Units);
            this._opConditions.TLO = UnitConversions.ConvertToSI(OpConds.IntermediateDewTemperature, Params.Temperature, Units);
            this._opConditions.IntermAbsPressure = UnitConversions.ConvertToSI(OpConds.IntermediateAbsPressure, Params.EvapPressure, Units);
            this._opConditions.useIntermTemp = OpConds.UseIntermTemp;

            //Tandem
            this._opConditions.IsFixSpeedRunning = OpConds.TandemFixSpeedCompressorOpStatus;
            this._opConditions.RequiredCapacity = OpConds.RequiredCapacity;
            // Any positive required capacity turns on capacity matching; zero or a negative value
            // gives a plain rating.
            this._opConditions.matchRequirement = OpConds.RequiredCapacity > 0;

            //Booster (Flash Tank)
            if (_compressor != null)
            {
                // Speed and loading are pushed into the active model objects as well, so they
                // follow every rebuild of the conditions.
                _compressor.RequiredHzSpeed = _opConditions.SpeedHz;
                _compressor.requiredLoading = _opConditions.percentLoaded;

                if (_compressor.IsBoosterCycleCompatible)
                {
                    _opConditions.FlashTankAbsPressure = UnitConversions.ConvertToSI(OpConds.FlashTankAbsPressure, Params.EvapPressure, Units);
                    _opConditions.useBoosterCycle = OpConds.MultiStageCycleConfiguration == (int)ApiMultiStageCycleOption.CycleOptionAuto || OpConds.MultiStageCycleConfiguration == (int)ApiMultiStageCycleOption.CycleOptionBooster;
                }
            }

            // This block runs after the compressor block. When both products are set, its
            // FlashTankAbsPressure and useBoosterCycle values are the ones kept.
            if (_condensingUnit != null)
            {
                _condensingUnit.RequiredHzSpeed = _opConditions.SpeedHz;
                _condensingUnit.requiredLoading = _opConditions.percentLoaded;

                if (_condensingUnit.IsBoosterCycleCompatible)
                {
                    _opConditions.FlashTankAbsPressure = UnitConversions.ConvertToSI(OpConds.FlashTankAbsPressure, Params.EvapPressure, Units);
                    _opConditions.useBoosterCycle = true;
                }
            }
        }

        private void SetOptimizedPressure(BaseModel baseModel, OpConditions opConditions)
        {
            // Condensing and discharge pressure both take the optimised value, and useCondTemp is
            // cleared so the pressure rather than the temperature drives the cycle.
            opConditions.OptimizedP2 = baseModel.GetOptimizedPressure(opConditions);
            opConditions.CondensingPressure = opConditions.OptimizedP2;
            opConditions.pressDis = opConditions.OptimizedP2;
            opConditions.dlpd = 0;
            opConditions.useCondTemp = false;


            // Below the refrigerant's critical pressure, the liquid temperature is taken from the
            // cool gas temperature and liquid temperature mode is forced on.
            if (opConditions.CondensingPressure < baseModel.refrigerant.critPress)
            {
                opConditions.LiquidTemperature = opConditions.CoolGasTemperature;
                opConditions.useLiq = true;
            }
        }

        /// <summary>
        /// Set current Compressor equal to parameter
        /// </summary>
        /// <param name="compressor">Compressor to set it to.</param>
        private void SetActiveCompressor(Compressor compressor)
        {
            // A null compressor resets the ids to -1 and the name to "Not Set", and clears every
            // capability flag.
            _apiCompressor.Index = compressor?.index ?? -1;
            _apiCompressor.Name = compressor?.modelName ?? "Not Set";
            _apiCompressor.RefrigerantId = compressor?.refrigerant?.index ?? -1;
            _apiCompressor.PowerSupplyId = compressor?.powerSupply?.index ?? -1;
            _apiCompressor.FamilyId = compressor?.family?.index ?? -1;

            _apiCompressor.IsEvi = compressor?.isEVI() ?? false;
            _apiCompressor.IsTranscritical = compressor?.isTL() ?? false;
            _apiCompressor.IsCO2 = compressor?.refrigerant?.isCO2 ?? false;
            // Inverter models count as variable speed as well.
            _apiCompressor.IsVariableSpeed = (compressor?.isVariableSpeed() ?? false) || (compressor?.isInverter() ?? false);
            _apiCompressor.IsVariableLoad = compressor?.isDigital() ?? false;
            // Every cached output is invalidated so the next read recalculates for the new
            // product.
            _apiCompressor.UpdateRequired = true;
            _apiCompressor.TableUpdateRequired = true;
            _apiCompressor.PolynomialUpdateRequired = true;
            _apiCompressor.IsTandem = compressor?.IsTandem ?? false;

            // Both activation methods write this setting, so the vapour injection setup follows
            // whichever product was activated last.
            if (compressor != null && compressor.IsNewCoolMediumTemp)
            {
                _apiOpConditions.VapourInjSetup = (int)VapourInjectionSetup.TemperatureBalanced;
            }
            else
            {
                _apiOpConditions.VapourInjSetup = (int)VapourInjectionSetup.Standard;
            }
        }

        /// <summary>
        /// Set current CondensingUnit equal to parameter
        /// </summary>
        /// <param name="condensingUnit">CondensingUnit to set it to.</param>
        private void SetActiveCondensingUnit(CondensingUnit condensingUnit)
        {
            _apiCondensingUnit.Index = condensingUnit?.index ?? -1;
            _apiCondensingUnit.Name = condensingUnit?.modelName ?? "Not Set";
            _apiCondensingUnit.CompressorName = condensingUnit?.comp?.modelName ?? "Not Set";
            _apiCondensingUnit.RefrigerantId = condensingUnit?.refrigerant?.index ?? -1;
            _apiCondensingUnit.PowerSupplyId = condensingUnit?.powerSupply?.index ?? -1;
            _apiCondensingUnit.FamilyId = condensingUnit?.family?.index ?? -1;

            _apiCondensingUnit.IsEvi = condensingUnit?.isEVI() ?? false;
            _apiCondensingUnit.IsCO2 = condensingUnit?.refrigerant?.isCO2 ?? false;
            _apiCondensingUnit.IsTranscritical = condensingUnit?.comp?.isTL() ?? false;
            _apiCondensingUnit.IsVariableSpeed = (condensingUnit?.isVariableSpeed() ?? false) || (condensingUnit?.isInverter() ?? false);
            _apiCondensingUnit.IsVariableLoad = condensingUnit?.isDigital() ?? false;
            _apiCondensingUnit.IsHLR = condensingUnit?.isHlr ?? false;

            _apiCondensingUnit.SetUnitSystemType(condensingUnit);

            // Only a positive SeprStatus counts as compliant; a null unit maps to -1.
            _apiCondensingUnit.IsSEPRCompliant = (condensingUnit?.SeprStatus ?? -1) > 0;

            _apiCondensingUnit.IsTandemCompressor = condensingUnit?.comp?.IsTandem ?? false;

            _apiCondensingUnit.UpdateRequired = true;
            _apiCondensingUnit.TableUpdateRequired = true;

            _apiCondensingUnit.SetSEPR(condensingUnit);

            if(condensingUnit != null && condensingUnit.IsNewCoolMediumTemp)
            {
                _apiOpConditions.VapourInjSetup = (int)VapourInjectionSetup.TemperatureBalanced;
            }
            else
            {
                _apiOpConditions.VapourInjSetup = (int)VapourInjectionSetup.Standard;
            }
        }

        /// <summary>
        /// Sets the first available language.
        /// </summary>
        private void SetFirstAvailableLanguage()
        {
            string availableCode;
            var index = 0;

            // Starts the cursor at 0 to take the first entry; SetLanguage checks it against the
            // list again.
            FindAvailableLanguage(ref index, out availableCode);
            if (availableCode != null)
            {
                SetLanguage(availableCode);
            }
        }

        internal void CalculateSpeedRangeValidity()
        {
            if (_compressor != null)
            {
                var ec = UpdateOperatingConditions(_compressor);
                if (ec >= ErrorCode.HardOpCondStop)
                {
                    _apiCompressor.SetResults(null, null, ec);
                    return;
                }

                // The speed-range check supplies the error code; calculate is not called on this
                // path.
                ec = _apiCompressor.SetSpeedRange(_compressor, _opConditions);
                _apiCompressor.SetResults(_compressor, _opConditions, ec);
            }
            else
            {
                _apiCompressor.SetResults(null, null, ErrorCode.HighSuperheat);
            }

            _apiCompressor.UpdateRequired = false;
        }
        #endregion methods

        #endregion interface
    }
}
