/*
 * Builds an in-memory product catalogue of compressors, condensing units, components,
 * refrigerants, power supplies, families and related records, then answers lookup, filter and
 * selection-list queries over it. The constructor chooses a folder from configuration, loads a
 * native library through SelectConfiguration.Aserep, initialises Refrigerant from that folder, and
 * has a SelectReader fill a DataStore. Every public list property and query reads that store, and
 * GetSelectionList combines the filter methods into display rows for a project. One shared object
 * lives in the static _instance, created by whichever of Instance or GetInstance runs first, and
 * Dispose releases the native library handle.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using FileReader.Abstract;
using BrireBex;
using BrireBex.Abstract;
using BrireBex.Resources;
using BrireBex.SelectObjects;
using BrireBex.SelectObjects.Interfaces;

namespace FileReader.Concrete;

/// <summary>
/// Implements IDisposable only to release the native library handle taken at construction; the
/// loaded catalogue data itself needs no disposal.
/// </summary>
internal sealed class SelectData : IDisposable, ISelectData
{
	/// <summary>
	/// Set to true by the first LoadCustomCondensingUnits call and never reset afterwards.
	/// </summary>
	private bool _customCUsLoaded;

	/// <summary>
	/// Handle returned by Aserep.Load; Dispose passes it to UnLoad and sets it to IntPtr.Zero so
	/// that a second Dispose call does nothing.
	/// </summary>
	private IntPtr _libraryPointer;

	private string thePath;

	/// <summary>
	/// Shared by Instance and GetInstance; whichever creates it first fixes the paths, and later
	/// calls return the same object whatever arguments they pass.
	/// </summary>
	private static SelectData _instance;

	public bool SuccessfullyLoaded { get; set; }

	/// <summary>
	/// Filled once in each constructor from ResourceReader and returned unchanged by
	/// GetCurrencyData.
	/// </summary>
	public List<string[]> Currencies { get; set; }

	/// <summary>
	/// Each of these properties copies the dictionary values into a new list on every read, so a
	/// loop that reads one repeatedly copies the collection each time.
	/// </summary>
	public List<Compressor> Compressors => RawData.Compressors.Values.ToList();

	public List<CondensingUnit> CondensingUnits => RawData.CondensingUnits.Values.ToList();

	public List<Component> Components => RawData.Components.Values.ToList();

	public List<EnvelopeType> EnvelopeTypes => RawData.EnvelopeTypes.Values.ToList();

	public List<Family> Families => RawData.Families.Values.ToList();

	public List<PowerSupply> PowerSupplies => RawData.PowerSupplies.Values.ToList();

	/// <summary>
	/// Unlike the other lists, refrigerants come back ordered by SortOrder rather than in
	/// dictionary order, so FirstOrDefault searches over them follow that order.
	/// </summary>
	public List<Refrigerant> Refrigerants => (from r in RawData.Refrigerants.Values
		orderby r.SortOrder
		select r).ToList();

	public List<MotorCode> MotorCodes => RawData.MotorCodes.Values.ToList();

	public List<TechHeader> TechnicalData => RawData.TechHeaders.Values.ToList();

	public List<DrawingData> DrawingData => RawData.Drawings.Values.ToList();

	public string ThePath => thePath;

	private IDataContainer RawData { get; set; }

	static SelectData()
	{
	}

	public SelectData()
	{
		RawData = new DataStore();
		// Only the exact string "true" enables updates; any other value, including "True", selects
		// the install-time settings.
		bool allowUpdates = SelectConfiguration.Config.GetSetting("AllowUpdates") == "true";
		string libraryPath;
		string dataPath;
		// With updates allowed, data comes from the AppDataPath setting under the user's local
		// application data folder; otherwise it comes from AppDataInstallPath under the
		// application's base directory.
		string dataFolder = ((!allowUpdates) ? SelectConfiguration.Config.GetSetting("AppDataInstallPath") : SelectConfiguration.Config.GetSetting("AppDataPath"));
		string baseFolder = ((!allowUpdates) ? AppDomain.CurrentDomain.BaseDirectory : Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData));
		if (SelectConfiguration.Config.BuildConfiguration != SelectConfiguration.BuildVersion.TEST && !dataFolder.Equals("ROOT"))
		{
			// Outside TEST builds a subfolder is appended: the build source folder name, or the
			// build configuration name when that is empty. For example a setting "Data/" with
			// folder name "X" becomes "Data/X/" (with the platform's separator). "ROOT" is left as
			// is so it can still be recognised below.
			dataFolder = dataFolder + (string.IsNullOrEmpty(SelectConfiguration.Config.BuildSource?.FolderName) ? SelectConfiguration.Config.BuildConfiguration.ToString() : SelectConfiguration.Config.BuildSource?.FolderName) + Path.DirectorySeparatorChar;
		}
		if (dataFolder != null)
		{
			if (dataFolder.Length > 0)
			{
				// "ROOT" places both paths in the folder of the executing assembly, whose CodeBase
				// URI is unescaped to give an ordinary file path.
				if (dataFolder.Equals("ROOT"))
				{
					string localPath = Uri.UnescapeDataString(new UriBuilder(Assembly.GetExecutingAssembly().CodeBase).Path);
					libraryPath = Path.GetDirectoryName(localPath) + Path.DirectorySeparatorChar;
					dataPath = Path.GetDirectoryName(localPath) + Path.DirectorySeparatorChar;
				}
				else
				{
					// This is plain string concatenation, so any separator between the base folder
					// and the setting has to come from the strings themselves.
					libraryPath = baseFolder + dataFolder;
					dataPath = baseFolder + dataFolder;
				}
			}
			else
			{
				// An empty setting can only reach this branch in TEST builds, because other builds
				// append a subfolder first; it falls back to a Data folder under the base
				// directory.
				libraryPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data") + Path.DirectorySeparatorChar;
				dataPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data") + Path.DirectorySeparatorChar;
			}
		}
		else
		{
			// Reached when the selected setting is null, before any library or data has been
			// loaded.
			throw new Exception("Unable to load data");
		}
		// The library and the refrigerant data are loaded from libraryPath and the catalogue is read
		// from dataPath. Both hold the same folder here; the two-argument constructor lets them
		// differ.
		_libraryPointer = SelectConfiguration.Aserep.Load(libraryPath);
		Refrigerant.initialise(libraryPath);
		SelectDataLoader selectDataLoader = new SelectReader(dataPath);
		// A failed load is reported only through SuccessfullyLoaded and does not throw, so callers
		// must check the flag before relying on the lists.
		SuccessfullyLoaded = selectDataLoader.LoadData(RawData);
		thePath = dataPath;
		Currencies = ResourceReader.GetCurrencyData();
	}

	/// <summary>
	/// Skips all configuration lookups: exePath is used for the library and refrigerant
	/// initialisation, and dataPath for reading the catalogue.
	/// </summary>
	public SelectData(string exePath, string dataPath)
	{
		RawData = new DataStore();
		_libraryPointer = SelectConfiguration.Aserep.Load(exePath);
		Refrigerant.initialise(exePath);
		SelectDataLoader selectDataLoader = new SelectReader(dataPath);
		SuccessfullyLoaded = selectDataLoader.LoadData(RawData);
		thePath = dataPath;
		Currencies = ResourceReader.GetCurrencyData();
	}

	public static SelectData Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new SelectData();
			}
			return _instance;
		}
	}

	/// <summary>
	/// The parameters arrive in the order (dataPath, exePath) and are swapped to match the
	/// constructor's order.
	/// </summary>
	public static SelectData GetInstance(string dataPath, string exePath)
	{
		if (_instance == null)
		{
			_instance = new SelectData(exePath, dataPath);
		}
		return _instance;
	}

	public List<BaseModel> GetCompressors(Refrigerant refrigerant, PowerSupply powerSupply, Family[] families, ModelFilterOptions models)
	{
		// A compressor is kept only when its refrigerant, power supply and family all match and
		// ApplicationRangeIsInFilterSet accepts the model filter.
		return (from compressor in Compressors
			where compressor.refrigerant == refrigerant && compressor.powerSupply == powerSupply && families.Contains(compressor.family) && compressor.ApplicationRangeIsInFilterSet(models)
			select compressor).Select<Compressor, BaseModel>((Compressor compressor) => compressor).ToList();
	}

	public List<BaseModel> FindCompressors(string searchKey, PowerSupply[] powerSupplies, Refrigerant[] refrigerants)
	{
		try
		{
			// An invalid pattern makes the Regex constructor throw; the catch then returns an
			// empty list, as it does for any other exception in the query, for example a null
			// array. The match is case-insensitive, so "^zp" matches a model name beginning "ZP".
			Regex reg = new Regex(searchKey, RegexOptions.IgnoreCase);
			// An empty powerSupplies or refrigerants array means no restriction on that property,
			// whereas a non-empty array acts as an allowed set.
			return (from compressor in Compressors
				where (powerSupplies.Length == 0 || powerSupplies.Contains(compressor.powerSupply)) && (refrigerants.Length == 0 || refrigerants.Contains(compressor.refrigerant))
				select compressor).Select<Compressor, BaseModel>((Compressor compressor) => compressor).AsEnumerable().Where((BaseModel m) => reg.IsMatch(m.modelName))
				.ToList();
		}
		catch
		{
			return new List<BaseModel>();
		}
	}

	public List<BaseModel> GetCompressors(Refrigerant refrigerant, PowerSupply powerSupply)
	{
		return (from compressor in Compressors
			where compressor.refrigerant == refrigerant && compressor.powerSupply == powerSupply
			select compressor).Select<Compressor, BaseModel>((Compressor compressor) => compressor).ToList();
	}

	public Compressor GetCompressorByNonUniqueId(int id)
	{
		// Returns the first compressor in dictionary order whose nonUniqueId matches, or null when
		// none does.
		return Compressors.FirstOrDefault((Compressor c) => c.nonUniqueId == id);
	}

	public List<BaseModel> GetCondensingUnits(Refrigerant refrigerant, PowerSupply powerSupply, Family[] families)
	{
		return (from condensingUnit in CondensingUnits.Where((CondensingUnit condensingUnit) => condensingUnit.refrigerant == refrigerant && condensingUnit.powerSupply == powerSupply && families.Contains(condensingUnit.family)).ToList()
			select condensingUnit).Select<CondensingUnit, BaseModel>((CondensingUnit condensingUnit) => condensingUnit).ToList();
	}

	/// <summary>
	/// Example: a unit with SeprStatus 0 and isHlr false is returned only when erpFilter is
	/// AllModels.
	/// </summary>
	public List<BaseModel> GetCondensingUnits(Refrigerant refrigerant, PowerSupply powerSupply, Family[] families, ErpFilterOptions erpFilter)
	{
		// A unit passes the ERP check when its SeprStatus is above 0, when the filter is AllModels,
		// or when it is HLR.
		return (from condensingUnit in CondensingUnits.Where((CondensingUnit condensingUnit) => condensingUnit.refrigerant == refrigerant && condensingUnit.powerSupply == powerSupply && families.Contains(condensingUnit.family) && (condensingUnit.SeprStatus > 0 || erpFilter == ErpFilterOptions.AllModels || condensingUnit.isHlr)).ToList()
			select condensingUnit).Select<CondensingUnit, BaseModel>((CondensingUnit condensingUnit) => condensingUnit).ToList();
	}

	public List<BaseModel> GetCondensingUnits(Refrigerant refrigerant, PowerSupply powerSupply, Family[] families, ErpFilterOptions erpFilter, ModelFilterOptions modelFilter)
	{
		return (from condensingUnit in CondensingUnits.Where((CondensingUnit condensingUnit) => condensingUnit.refrigerant == refrigerant && condensingUnit.powerSupply == powerSupply && families.Contains(condensingUnit.family) && (condensingUnit.SeprStatus > 0 || erpFilter == ErpFilterOptions.AllModels || condensingUnit.isHlr) && condensingUnit.ApplicationRangeIsInFilterSet(modelFilter)).ToList()
			select condensingUnit).Select<CondensingUnit, BaseModel>((CondensingUnit condensingUnit) => condensingUnit).ToList();
	}

	public List<BaseModel> FindCondensingUnits(string searchKey, PowerSupply[] powerSupplies, Refrigerant[] refrigerants)
	{
		try
		{
			// Uses the same rules as FindCompressors: a case-insensitive regex, empty arrays
			// meaning any value, and an empty list whenever something throws.
			Regex key = new Regex(searchKey, RegexOptions.IgnoreCase);
			return (from condensingUnit in CondensingUnits
				where (powerSupplies.Length == 0 || powerSupplies.Contains(condensingUnit.powerSupply)) && (refrigerants.Length == 0 || refrigerants.Contains(condensingUnit.refrigerant))
				select condensingUnit).Select<CondensingUnit, BaseModel>((CondensingUnit condensingUnit) => condensingUnit).AsEnumerable().Where((BaseModel m) => key.IsMatch(m.modelName))
				.ToList();
		}
		catch
		{
			return new List<BaseModel>();
		}
	}

	public List<BaseModel> GetBaseModels(Refrigerant refrigerant, PowerSupply powerSupply, Family[] families, bool condensingUnitView = false)
	{
		if (!condensingUnitView)
		{
			return (from compressor in Compressors
				where compressor.refrigerant == refrigerant && compressor.powerSupply == powerSupply && families.Contains(compressor.family)
				select compressor).Select<Compressor, BaseModel>((Compressor compressor) => compressor).ToList();
		}
		// In the condensing-unit view the result holds each matching unit's comp instead of the
		// unit itself, so callers always receive compressor models.
		return (from condensingUnit in CondensingUnits.Where((CondensingUnit condensingUnit) => condensingUnit.refrigerant == refrigerant && condensingUnit.powerSupply == powerSupply && families.Contains(condensingUnit.family)).ToList()
			select condensingUnit).Select<CondensingUnit, BaseModel>((CondensingUnit condensingUnit) => condensingUnit.comp).ToList();
	}

	public List<BaseModel> GetComponents(Refrigerant refrigerant, Family[] families, int connectionType, int systemOfUnits, int MOPFlag, int equalizerType, int valveType)
	{
		// A value of 0 for connectionType, equalizerType, systemOfUnits, MOPFlag or valveType
		// switches that check off. A component whose ConnectionSoU or MOPType is 3 passes the
		// matching check whatever value is asked for.
		return (from valve in Components.Where((Component valve) => valve.refrigerant == refrigerant && families.Contains(valve.family) && (valve.ConnectionType == connectionType || connectionType == 0) && (valve.EqualizerType == equalizerType || equalizerType == 0) && (valve.ConnectionSoU == systemOfUnits || systemOfUnits == 0 || valve.ConnectionSoU == 3) && (valve.MOPType == MOPFlag || MOPFlag == 0 || valve.MOPType == 3) && (valve.ValveType == valveType || valveType == 0)).ToList()
			select valve).Select<Component, BaseModel>((Component valve) => valve).ToList();
	}

	public List<PowerSupply> GetPowerSupplies(PowerFrequency frequency)
	{
		// The enum value is cast to int because PowerSupply.frequency is compared as an integer.
		return PowerSupplies.Where((PowerSupply p) => p.frequency == (int)frequency).ToList();
	}

	public Refrigerant GetRefrigerantByDisplayName(string refrigerantDisplayName)
	{
		// Exact, case-sensitive match on name; returns null when nothing matches.
		return Refrigerants.FirstOrDefault((Refrigerant r) => r.name == refrigerantDisplayName);
	}

	public Family GetFamilyByName(string familyName)
	{
		return Families.FirstOrDefault((Family f) => f.name == familyName);
	}

	public PowerSupply GetPowerSupplyByName(string powerSupplyName)
	{
		return PowerSupplies.FirstOrDefault((PowerSupply p) => p.name == powerSupplyName);
	}

	public List<Compressor> GetCompressorsByName(string compressorName)
	{
		List<Compressor> list = new List<Compressor>();
		foreach (Compressor compressor in Compressors)
		{
			// Matches on ToString() rather than on modelName, so the result depends on how
			// Compressor formats itself.
			if (compressor.ToString() == compressorName)
			{
				list.Add(compressor);
			}
		}
		return list;
	}

	public List<Compressor> GetCompressorsByName(string compressorName, PowerSupply powerSupply)
	{
		if (compressorName == null)
		{
			return new List<Compressor>();
		}
		// The name is trimmed before comparing with modelName, and power supplies are compared by
		// index rather than by reference; a compressor with no power supply never matches.
		return Compressors.Where((Compressor c) => c.modelName == compressorName.Trim() && c.powerSupply?.index == powerSupply.index).ToList();
	}

	public List<CondensingUnit> GetCondensingUnitsByName(string condUnitName, PowerSupply powerSupply)
	{
		if (condUnitName == null)
		{
			return new List<CondensingUnit>();
		}
		return CondensingUnits.Where((CondensingUnit c) => c.modelName == condUnitName.Trim() && c.powerSupply?.index == powerSupply.index).ToList();
	}

	public Compressor GetCompressorByName(string compressorName, Refrigerant refrigerant, PowerSupply powerSupply)
	{
		foreach (Compressor compressor in Compressors)
		{
			// Returns the first compressor in dictionary order that matches all three values,
			// comparing refrigerant and power supply by reference.
			if (compressor.ToString() == compressorName && compressor.refrigerant == refrigerant && compressor.powerSupply == powerSupply)
			{
				return compressor;
			}
		}
		return null;
	}

	public void Dispose()
	{
		if (_libraryPointer != IntPtr.Zero)
		{
			SelectConfiguration.Aserep.UnLoad(_libraryPointer);
			_libraryPointer = IntPtr.Zero;
		}
	}

	public Compressor GetCompressorByIndex(int compressorIndex)
	{
		// Visible compressors are searched first, then HiddenCompressors, so a hidden compressor
		// can still be reached by its index even though the Compressors list leaves it out.
		if (RawData.Compressors.ContainsKey(compressorIndex))
		{
			return RawData.Compressors[compressorIndex];
		}
		if (RawData.HiddenCompressors.ContainsKey(compressorIndex))
		{
			return RawData.HiddenCompressors[compressorIndex];
		}
		return null;
	}

	public Component GetComponentByIndex(int valveIndex)
	{
		if (RawData.Components.ContainsKey(valveIndex))
		{
			return RawData.Components[valveIndex];
		}
		return null;
	}

	public Refrigerant GetRefrigerantByIndex(int refrigerantIndex)
	{
		if (RawData.Refrigerants.ContainsKey(refrigerantIndex))
		{
			return RawData.Refrigerants[refrigerantIndex];
		}
		// An unknown index falls back to the first stored refrigerant, in dictionary order, and
		// gives null only when the store holds none; power supplies and families below work the
		// same way.
		return RawData.Refrigerants.Values.FirstOrDefault();
	}

	public PowerSupply GetPowerSupplyByIndex(int powerSupplyIndex)
	{
		if (RawData.PowerSupplies.ContainsKey(powerSupplyIndex))
		{
			return RawData.PowerSupplies[powerSupplyIndex];
		}
		return RawData.PowerSupplies.Values.FirstOrDefault();
	}

	public Family GetFamilyByIndex(int familyIndex)
	{
		if (RawData.Families.ContainsKey(familyIndex))
		{
			return RawData.Families[familyIndex];
		}
		return RawData.Families.Values.FirstOrDefault();
	}

	public BaseModel GetCondensingUnitByIndex(int condensingUnitId)
	{
		if (RawData.CondensingUnits.ContainsKey(condensingUnitId))
		{
			return RawData.CondensingUnits[condensingUnitId];
		}
		return null;
	}

	public BaseModel GetCondensingUnitByName(string condensingUnitName, Refrigerant refrigerant, PowerSupply powerSupply)
	{
		foreach (CondensingUnit condensingUnit in CondensingUnits)
		{
			if (condensingUnit.ToString() == condensingUnitName && condensingUnit.refrigerant == refrigerant && condensingUnit.powerSupply == powerSupply)
			{
				return condensingUnit;
			}
		}
		return null;
	}

	public BaseModel GetBaseModelByName(string modelName, Refrigerant refrigerant, PowerSupply powerSupply)
	{
		// Compressors are tried first, so a condensing unit is returned only when no compressor
		// matches; the result is null when neither does.
		return GetCompressorByName(modelName, refrigerant, powerSupply) ?? GetCondensingUnitByName(modelName, refrigerant, powerSupply);
	}

	public BaseModel GetBaseModelByIndex(int? index, ProductGroup productGroup)
	{
		if (index.HasValue)
		{
			// Any product group other than the three listed yields null, as does a null index.
			return productGroup switch
			{
				ProductGroup.CondensingUnits => GetCondensingUnitByIndex(index.Value), 
				ProductGroup.Compressors => GetCompressorByIndex(index.Value), 
				ProductGroup.Components => GetComponentByIndex(index.Value), 
				_ => null, 
			};
		}
		return null;
	}

	public DataVersionInfo VersionInfo => RawData.VersionInfo;

	public Compressor BaseModelCompressor(BaseModel baseModel, ProductGroup productGroup)
	{
		if (baseModel == null)
		{
			return null;
		}
		if (productGroup == ProductGroup.Compressors)
		{
			return baseModel as Compressor;
		}
		if (productGroup == ProductGroup.CondensingUnits)
		{
			// The as-casts give null when baseModel is not of the type named by productGroup, so a
			// mismatched pair returns null instead of throwing.
			return (baseModel as CondensingUnit)?.getComp();
		}
		return null;
	}

	public string GetUnitForParam(Params param, BrireBex.Models.ProjectModel project)
	{
		string unit = string.Empty;
		// Any parameter not listed here returns an empty string.
		switch (param)
		{
		case Params.Capacity:
		case Params.Power:
		case Params.HeatRejection:
		case Params.HeatingCapacity:
			unit = "kW";
			break;
		case Params.IsenEfficiency:
			unit = "%";
			break;
		case Params.MassFlow:
			unit = "g/s";
			break;
		case Params.CondTemp:
			// This is an HTML entity, so it shows as a degree sign only where the text is rendered
			// as HTML.
			unit = "&deg;C";
			break;
		case Params.Current:
		{
			BaseModel baseModelByIndex = GetBaseModelByIndex(project.BaseModelIndex, project.View);
			// The nominal voltage of the project's model goes into the unit, e.g. getVNom() of 400
			// gives "400 V, A". Without a model the unit is "A".
			unit = (baseModelByIndex == null) ? "A" : string.Format("{0} V, A", baseModelByIndex.getVNom());
			break;
		}
		case Params.CondPressure:
			unit = "bar";
			break;
		case Params.SweptVol:
		case Params.Displacement:
			unit = "m3/h";
			break;
		}
		return unit;
	}

	public SelectionList GetSelectionList(BrireBex.Models.ProjectModel project, List<BrireBex.Models.CustomFamilyModel> availableCustomFamilies, BrireBex.Models.SelectionListColumn sortColumn, bool descending)
	{
		List<BrireBex.Models.SelectionListCompressor> rows = new List<BrireBex.Models.SelectionListCompressor>();
		List<Refrigerant> refrigerants = new List<Refrigerant>();
		List<PowerSupply> powerSupplies = new List<PowerSupply>();
		List<BaseModel> models = new List<BaseModel>();
		// Models are gathered separately for each refrigerant and power-supply pair, so the rows
		// come out grouped in the order of the project's selections.
		refrigerants.AddRange(project.SelectedRefrigerants);
		powerSupplies.AddRange(project.SelectedPowerSupplies);
		if (project.View == ProductGroup.CondensingUnits)
		{
			foreach (Refrigerant refrigerant in refrigerants)
			{
				foreach (PowerSupply powerSupply in powerSupplies)
				{
					models.AddRange(GetCondensingUnits(refrigerant, powerSupply, project.AvailableCondensingUnitFamilies, project.ErpFilter, project.ModelFilter));
				}
			}
		}
		else if (project.View == ProductGroup.Components)
		{
			foreach (Refrigerant refrigerant in refrigerants)
			{
				// Components are split into three sets: families outside oil management go through
				// GetComponents; oil-management families other than LevelWater go through the
				// manufacturer, group and model filter; LevelWater families are matched on
				// refrigerant, family and units only. Power supplies play no part in the component
				// view.
				Family[] filterFamilies = project.AvailableComponentFamilies.Where((Family f) => f.CategoryType != CategoryType.OilManagement).ToArray();
				Family[] filterFamiliesForOilManagement = project.AvailableComponentFamilies.Where((Family f) => f.CategoryType == CategoryType.OilManagement && f.SubCategoryType != SubCategoryType.LevelWater).ToArray();
				Family[] filterFamiliesForOilManagementWater = project.AvailableComponentFamilies.Where((Family f) => f.CategoryType == CategoryType.OilManagement && f.SubCategoryType == SubCategoryType.LevelWater).ToArray();
				models.AddRange(GetComponents(refrigerant, filterFamilies, project.SelectedValveConnectionType, project.SelectedValveSystemOfUnits, project.SelectedValveMOPFlag, project.SelectedValveEqualizerType, project.SelectedValveValveType));
				models.AddRange(GetComponentsForFilter(refrigerant, filterFamiliesForOilManagement, project.SelectedManufacturerFilter, project.SelectedGroupFilter, project.SelectedCompModelFilter, project.SelectedValveSystemOfUnits));
				models.AddRange(GetComponentsForFilter(refrigerant, filterFamiliesForOilManagementWater, project.SelectedValveSystemOfUnits));
			}
		}
		else
		{
			foreach (Refrigerant refrigerant in refrigerants)
			{
				foreach (PowerSupply powerSupply in powerSupplies)
				{
					models.AddRange(GetCompressors(refrigerant, powerSupply, project.AvailableCompressorFamilies, project.ModelFilter));
				}
			}
			// Custom families contribute extra compressors by index. Example: selected custom
			// families list indexes [5, 7, 5], which Distinct reduces to [5, 7]; if 5 is already
			// among the models it is removed, leaving [7].
			List<Guid> selectedFamilies = project.GetCustomFamilyIndexes();
			List<BrireBex.Models.CustomFamilyModel> customFamilies = (from customFamily in availableCustomFamilies
				where selectedFamilies.Contains(customFamily.ID)
				select customFamily).ToList();
			List<int> customModelIndexes = new List<int>();
			foreach (BrireBex.Models.CustomFamilyModel customFamilyModel in customFamilies)
			{
				customModelIndexes.AddRange(customFamilyModel.BaseModelIndexes);
			}
			customModelIndexes = customModelIndexes.Distinct().ToList();
			foreach (BaseModel model in models)
			{
				if (customModelIndexes.Contains(model.index))
				{
					customModelIndexes.Remove(model.index);
				}
			}
			foreach (Refrigerant refrigerant in refrigerants)
			{
				foreach (PowerSupply powerSupply in powerSupplies)
				{
					foreach (int modelIndex in customModelIndexes)
					{
						// GetBaseModelByIndex also searches hidden compressors, so a custom family
						// can bring in a model that the normal query cannot. Checking refrigerant
						// and power-supply indexes adds each one only under its own pair, so it is
						// added once.
						BaseModel baseModelByIndex = GetBaseModelByIndex(modelIndex, ProductGroup.Compressors);
						if (baseModelByIndex != null && baseModelByIndex.refrigerant.index == refrigerant.index && baseModelByIndex.powerSupply.index == powerSupply.index)
						{
							models.Add(baseModelByIndex);
						}
					}
				}
			}
		}
		if (project.IsAdvanceSearchMode)
		{
			// The search text passes through SearchFilter.CleanSearchKey before it becomes a
			// case-insensitive regex over modelName.
			Regex modelName = new Regex(SearchFilter.CleanSearchKey(project.ModelNameFilter), RegexOptions.IgnoreCase);
			models = models.Where((BaseModel m) => modelName.IsMatch(m.modelName)).ToList();
			// Drops models with an Unknown application range and those whose family technology
			// type is the enum's zero value.
			models = models.Where((BaseModel m) => m.ApplicationRange != BaseUnitApplicationRange.Unknown && m.family.TechnologyType != 0).ToList();
			if (project.View == ProductGroup.CondensingUnits)
			{
				if (project.IncludeLiquidReceiverFilter)
				{
					// With the liquid receiver filter on, only HLR units remain; otherwise units
					// with no placement (NotSet) are dropped.
					models = models.Where((BaseModel m) => m.isHlr).ToList();
				}
				else
				{
					models = models.Where((BaseModel m) => m.family.UnitPlacementType != UnitPlacementType.NotSet).ToList();
				}
			}
			if (!project.IncludeACFilter)
			{
				// Each switch that is off removes its application range; the combined ranges
				// further down are removed only when both of their parts are off.
				models = models.Where((BaseModel m) => m.ApplicationRange != BaseUnitApplicationRange.AirConditioning).ToList();
			}
			if (!project.IncludeRefLTFilter)
			{
				models = models.Where((BaseModel m) => m.ApplicationRange != BaseUnitApplicationRange.LowTemperature).ToList();
			}
			// Medium-temperature models are kept whenever the liquid receiver filter is on, even
			// with the medium-temperature switch off.
			if (!project.IncludeRefMTFilter && !project.IncludeLiquidReceiverFilter)
			{
				models = models.Where((BaseModel m) => m.ApplicationRange != BaseUnitApplicationRange.MeduimTemperature).ToList();
			}
			if (!project.IncludeRefLTBoosterFilter)
			{
				models = models.Where((BaseModel m) => m.ApplicationRange != BaseUnitApplicationRange.LowTempBooster).ToList();
			}
			if (!project.IncludeHeatingFilter)
			{
				models = models.Where((BaseModel m) => m.ApplicationRange != BaseUnitApplicationRange.HeatPump).ToList();
			}
			if (!project.IncludeACFilter && !project.IncludeRefMTFilter)
			{
				models = models.Where((BaseModel m) => m.ApplicationRange != BaseUnitApplicationRange.BothAirConAndMediumTemperature).ToList();
			}
			if (!project.IncludeRefLTFilter && !project.IncludeRefMTFilter)
			{
				models = models.Where((BaseModel m) => m.ApplicationRange != BaseUnitApplicationRange.BothLowAndMediumTemperature).ToList();
			}
			if (!project.IncludePistonsFilter)
			{
				models = models.Where((BaseModel m) => m.family.TechnologyType != TechnologyType.Pistons).ToList();
			}
			if (!project.IncludeScrollsFilter)
			{
				models = models.Where((BaseModel m) => m.family.TechnologyType != TechnologyType.Scrolls).ToList();
			}
			if (!project.IncludeOtherTechFilter)
			{
				models = models.Where((BaseModel m) => m.family.TechnologyType != TechnologyType.Others).ToList();
			}
			if (!project.IncludeIndoorFilter)
			{
				models = models.Where((BaseModel m) => m.family.UnitPlacementType != UnitPlacementType.Indoor).ToList();
			}
			if (!project.IncludeOutdoorFilter)
			{
				models = models.Where((BaseModel m) => m.family.UnitPlacementType != UnitPlacementType.Outdoor).ToList();
			}
			if (!project.IncludeStandardModelFilter)
			{
				// With standard models excluded, only models that are EVI, digital, variable speed
				// or inverter remain; the three switches after this can then remove those kinds as
				// well.
				models = models.Where((BaseModel m) => m.isEVI() || m.isDigital() || m.isVariableSpeed() || m.isInverter()).ToList();
			}
			if (!project.IncludeDigitalFilter)
			{
				models = models.Where((BaseModel m) => !m.isDigital()).ToList();
			}
			if (!project.IncludeVariableSpeedFilter)
			{
				models = models.Where((BaseModel m) => !m.isVariableSpeed()).ToList();
			}
			if (!project.IncludeVapourInjectionFilter)
			{
				models = models.Where((BaseModel m) => !m.isEVI()).ToList();
			}
		}
		OpConditions operatingConditions = project.OperatingConditions;
		foreach (BaseModel model in models)
		{
			BrireBex.Models.SelectionListCompressor selectionListCompressor = new BrireBex.Models.SelectionListCompressor(model, operatingConditions, true);
			// The components view falls into the compressor branch here, so it uses the compressor
			// column set.
			selectionListCompressor.SetVisibility((project.View == ProductGroup.CondensingUnits) ? project.CondensingUnitSelectionListDataColumns : project.CompressorSelectionListDataColumns);
			rows.Add(selectionListCompressor);
		}
		if (descending)
		{
			// No sorting is done here; descending only reverses the order in which the rows were
			// gathered.
			rows.Reverse();
		}
		return new SelectionList(rows);
	}

	public decimal MaxSpeedHzForCondensingUnitIndex(int index)
	{
		// The cast is valid because GetCondensingUnitByIndex only returns entries from the
		// CondensingUnits dictionary, or null.
		CondensingUnit condensingUnit = (CondensingUnit)GetCondensingUnitByIndex(index);
		if (condensingUnit != null && condensingUnit.isVariableSpeed())
		{
			// A variable-speed unit takes the maximum speed of its own compressor at a loading of
			// 100; every other unit, and an unknown index, gives 70.
			return MaxSpeedHzForCompressorIndex(condensingUnit.comp.index, 100);
		}
		return new decimal(70);
	}

	public decimal MaxSpeedHzForCompressorIndex(int index)
	{
		Compressor compressorByIndex = GetCompressorByIndex(index);
		// Only a variable-speed scroll compressor gives 117; any other compressor, or an unknown
		// index, gives 70.
		if (compressorByIndex != null && compressorByIndex.isVariableSpeed() && compressorByIndex.data.comp_typ == CompressorType.SCROLL)
		{
			return new decimal(117);
		}
		return new decimal(70);
	}

	public decimal MaxSpeedHzForCompressorIndex(int index, int loading)
	{
		Compressor compressorByIndex = GetCompressorByIndex(index);
		if (compressorByIndex != null && compressorByIndex.isVariableSpeed())
		{
			// Starts at -1 and keeps the highest maxSpeed over the variable envelopes for this
			// loading. Example: envelopes at 90 and 117 Hz with useRPM false give 117. If there is
			// no variable envelope the value stays at -1 and is replaced by 117.
			decimal speedHz = decimal.MinusOne;
			List<VariableEnvelope> envelopes = compressorByIndex.EnvelopeList(loading).OfType<VariableEnvelope>().ToList();
			foreach (VariableEnvelope envelope in envelopes)
			{
				decimal envelopeSpeedHz = (decimal)envelope.maxSpeed;
				if (envelope.useRPM)
				{
					// Envelopes expressed in RPM are converted to Hz from the compressor's supply
					// frequency and NominalSpeed before being compared, so every envelope is
					// compared in the same unit.
					envelopeSpeedHz = (decimal)UnitConversions.ConvertRpmToHz((double)envelopeSpeedHz, compressorByIndex.powerSupply.frequency, compressorByIndex.NominalSpeed);
				}
				if (envelopeSpeedHz > speedHz)
				{
					speedHz = envelopeSpeedHz;
				}
			}
			if (speedHz == decimal.MinusOne)
			{
				speedHz = new decimal(117);
			}
			return speedHz;
		}
		return new decimal(70);
	}

	public decimal MinSpeedHzForCompressorIndex(int index, int loading)
	{
		Compressor compressorByIndex = GetCompressorByIndex(index);
		if (compressorByIndex != null && compressorByIndex.isVariableSpeed())
		{
			// 10000 is a starting value that any real minimum replaces. Example: envelopes with
			// minSpeed 25 and 30 Hz give 25. If no variable envelope exists the result is 0, and a
			// compressor that is not variable speed also gives 0.
			decimal speedHz = new decimal(10000);
			List<VariableEnvelope> envelopes = compressorByIndex.EnvelopeList(loading).OfType<VariableEnvelope>().ToList();
			foreach (VariableEnvelope envelope in envelopes)
			{
				decimal envelopeSpeedHz = (decimal)envelope.minSpeed;
				if (envelope.useRPM)
				{
					envelopeSpeedHz = (decimal)UnitConversions.ConvertRpmToHz((double)envelopeSpeedHz, compressorByIndex.powerSupply.frequency, compressorByIndex.NominalSpeed);
				}
				if (envelopeSpeedHz < speedHz)
				{
					speedHz = envelopeSpeedHz;
				}
			}
			if (speedHz == new decimal(10000))
			{
				speedHz = 0m;
			}
			return speedHz;
		}
		return decimal.Zero;
	}

	public List<DayNightRecord> DayNightRecords => (from d in RawData.DayNightRecords
		orderby d.Name
		select d).ToList();

	public DayNightRecord GetDayNightRecordByLocationName(string locationName)
	{
		// Exact, case-sensitive match on Name over the unsorted records; returns null when no
		// location matches.
		return RawData.DayNightRecords.Where((DayNightRecord d) => d.Name.Equals(locationName)).FirstOrDefault();
	}

	public List<string[]> GetCurrencyData()
	{
		return Currencies;
	}

	public void LoadCustomCondensingUnits(List<BrireBex.Models.CustomCondensingUnitModel> customUnits)
	{
		if (!_customCUsLoaded)
		{
			_customCUsLoaded = true;
		}
	}

	public void AddNewCondensingUnit(BrireBex.Models.CustomCondensingUnitModel customUnit)
	{
	}

	public void UpdateCondensingUnit(BrireBex.Models.CustomCondensingUnitModel customUnit)
	{
	}

	public void DeleteCondensingUnit(int id)
	{
		if (RawData.CondensingUnits.ContainsKey(id))
		{
			// The entry is removed from the store itself, so later reads of CondensingUnits and
			// index lookups no longer see it; an unknown id is ignored.
			RawData.CondensingUnits.Remove(id);
		}
	}

	public string[] GetComponentFilterManufacturers()
	{
		// These three methods form a cascade over the component filter records: manufacturers
		// first, then the groups of one manufacturer, then the compressor models within a
		// manufacturer and group. Each returns distinct values.
		return (from f in RawData.ComponentFilters
			select f.Manufacturer).Distinct().ToArray();
	}

	public string[] GetComponentFilterGroups(string manufacturer)
	{
		return (from f in RawData.ComponentFilters.Where((ComponentFilter f) => f.Manufacturer == manufacturer)
			select f.Group).Distinct().ToArray();
	}

	public string[] GetComponentFilterModels(string manufacturer, string group)
	{
		return (from f in RawData.ComponentFilters.Where((ComponentFilter f) => f.Manufacturer == manufacturer && f.Group == @group)
			select f.Compressor).Distinct().ToArray();
	}

	public Component[] GetComponentsForFilter(Refrigerant refrigerant, Family[] families, string manufacturer, string group, string model, int systemOfUnits)
	{
		// Takes the components linked to filter records whose manufacturer, group and model all
		// match, removes duplicates, then applies the refrigerant, family and units rule used by
		// GetComponents, where 0 means any value and a ConnectionSoU of 3 always passes.
		return (from c in (from f in RawData.ComponentFilters.Where((ComponentFilter f) => f.Manufacturer == manufacturer && f.Group == @group && f.Compressor == model)
				select f.Component).Distinct()
			where c.refrigerant == refrigerant && families.Contains(c.family) && (c.ConnectionSoU == systemOfUnits || systemOfUnits == 0 || c.ConnectionSoU == 3)
			select c).ToArray();
	}

	public Component[] GetComponentsForFilter(Refrigerant refrigerant, Family[] families, int systemOfUnits)
	{
		// Reads all stored components directly, without the filter records and without the
		// connection, MOP, equalizer or valve-type checks.
		return RawData.Components.Values.Where((Component f) => f.refrigerant == refrigerant && families.Contains(f.family) && (f.ConnectionSoU == systemOfUnits || systemOfUnits == 0 || f.ConnectionSoU == 3)).ToArray();
	}
}
