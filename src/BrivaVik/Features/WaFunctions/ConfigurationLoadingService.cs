/*
 * Returns a Revit element type for a catalog item, reusing, duplicating or loading as needed. It
 * first searches the document's generic model types that the validation service recognises. A type
 * whose stored schema has the same item code is returned as is. If none matches, a type from the
 * same family is duplicated. If neither exists, the family file shipped beside the assembly is
 * loaded and its first symbol is duplicated. Each new type gets a short code, a country code and a
 * stored schema.
 */
using System.IO;
using FennoLio.Extensions;
using Microsoft.Extensions.Logging;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Nice3point.Revit.Extensions;
using Nice3point.Revit.Toolkit;
using Nice3point.Revit.Toolkit.Options;
using FennoLio.Abstractions;
using FennoLio.Core.Common.Models;
using FennoLio.Core.Configurators.Filtering.Abstractions;
using FennoLio.Core.Configurators.Filtering.Models;
using FennoLio.Core.Extensions;
using FennoLio.Core.User;
using BrivaVik.Common.Abstractions;
using BrivaVik.Common.Schemas;
using BrivaVik.Common.ValueObjects;
using FennoLio.Core.Common.Abstractions;

namespace BrivaVik.Features.WaFunctions;

public class ConfigurationLoadingService : IConfigurationLoadingService
{
    private readonly IValidationService _validationService;
    private readonly IRevitJsonStorage<BrivaVikItemSchema> _storage;
    private readonly IUserService<BrivaVik.Common.Models.UserPreferences> _user;
    private readonly ITaskMessageService _taskMessageService;
    private readonly ILogger<ConfigurationLoadingService> _logger;

    public ConfigurationLoadingService(
        IValidationService validationService,
        IRevitJsonStorage<BrivaVikItemSchema> storage,
        IUserService<BrivaVik.Common.Models.UserPreferences> user,
        ITaskMessageService taskMessageService,
        ILogger<ConfigurationLoadingService> logger)
    {
        _validationService = validationService;
        _storage = storage;
        _user = user;
        _taskMessageService = taskMessageService;
        _logger = logger;
    }

    /// <summary>
    /// May throw if there is no active document, the family file is missing, or duplication fails.
    /// It returns null when loading the family, or finding its first symbol, fails.
    /// </summary>
    public async Task<ElementType> LoadAsync(IItem item, string symbolName, WaCategory waCategory, IEnumerable<IConfiguratorFilter> filters)
    {
        var uiDoc = Context.ActiveUiDocument ?? throw new ArgumentNullException(nameof(Context.ActiveUiDocument));
        var doc = Context.ActiveDocument ?? throw new ArgumentNullException(nameof(Context.ActiveDocument));
        var categories = new List<BuiltInCategory> { BuiltInCategory.OST_GenericModel };
        var filter = new ElementMulticategoryFilter(categories);

        var types = new FilteredElementCollector(doc)
            .WhereElementIsElementType()
            .WherePasses(filter)
            .ToElements();

        var foundedSymbols = new List<Element>();
        foundedSymbols.AddRange(_validationService.GetBrivaVikItems(types));

        if (foundedSymbols.Any())
        {
            // The item code compares case-insensitively. A match that is not a FamilySymbol
            // becomes null through the cast and falls through to the next step.
            var existingSymbol = foundedSymbols.FirstOrDefault(e =>
            {
                var schema = _validationService.TryGetBrivaVikItemSchema(e);
                return schema is not null && schema.ItemCode.Equals(item.ItemCode, StringComparison.OrdinalIgnoreCase);
            }) as FamilySymbol;
            if (existingSymbol is not null)
            {
                return existingSymbol;
            }
            
            // Reuses any recognised type whose schema has the same family name as a template. The
            // new type is named symbolName but gets this item's schema.
            var existingFamily = foundedSymbols.FirstOrDefault(e =>
                _validationService.IsBrivaVikItem(e, schema => schema.RevitFamilyName == item.RevitFamilyName));
            if (existingFamily is not null)
            {
                var newType = await DuplicateSymbolAndSetParameters(doc, item, symbolName, CreateSchema(item, waCategory, filters), existingFamily.Id);
                
                newType.ThrowIfNull(nameof(newType));

                return newType;
            }
            
        }

        var path = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
        // RevitFamilyName is used directly as the file name under Resources/Families.
        var rfaPath = Path.Combine(path, "Resources", "Families", item.RevitFamilyName);

        if (!File.Exists(rfaPath))
        {
            throw new FileNotFoundException("Family file not found: " + rfaPath);
        }

        var family = await TryLoadFamily(doc, rfaPath, 3);
        if (family is null)
        {
            _logger.LogError("Family is null after loading from file: {RfaPath}", rfaPath);
            return null;
        }
        
        // FirstOrDefault yields null when the loaded family has no symbols.
        var symbolId = family?.GetFamilySymbolIds().FirstOrDefault();
        if (symbolId is null)
        {
            _logger.LogError("No default family symbol found in family: {FamilyName}", item.RevitFamilyName);
            return null;
        }

        return await DuplicateSymbolAndSetParameters(uiDoc.Document, item, symbolName, CreateSchema(item, waCategory, filters), symbolId)
                   ?? throw new InvalidOperationException("Family symbol duplication failed");
    }
    
    /// <summary>
    /// Counts both a false return and an exception as a failed attempt. With retries = 3,
    /// LoadFamily runs at most three times before null is returned. The duplicate-name check runs
    /// once before the loop. Its result is reported only after a successful load.
    /// </summary>
    private async Task<Family?> TryLoadFamily(Document doc, string rfaPath, int retries = 3)
    {
        var originalFamilyName = Path.GetFileNameWithoutExtension(rfaPath);
        // The tuple result is passed on unchanged and, when it has a value, is reported as a
        // rename from Original to Renamed.
        var result = doc.HandleDuplicateFamilyNames(originalFamilyName);
        var attempt = 0;
        do
        {
            try
            {
                var options = new FamilyLoadOptions();
                if (doc.LoadFamily(rfaPath, options, out var family) && family is not null)
                {
                    ShowDuplicateFamilyNameWarning(result);
                    return family;
                }
                
                throw new InvalidOperationException("Failed to load family from path: " + rfaPath);
            }
            catch (Exception ex)
            {
                attempt++;
                _logger.LogError(ex, "Error loading family from file: {RfaPath}. Attempt {Attempt} of {Retries}", rfaPath, attempt, retries);
                if (attempt >= retries)
                {
                    _logger.LogError("Failed to load family after {Retries} attempts: {RfaPath}", retries, rfaPath);
                    return null;
                }
            }
        } while (attempt < retries);
        
        return null;
    }
    
    /// <summary>
    /// A null result means nothing was renamed, so no warning is shown or logged.
    /// </summary>
    private void ShowDuplicateFamilyNameWarning((string Original, string Renamed)? result) 
    {
        if (result.HasValue) 
        {
            _taskMessageService.Warning($"To avoid conflicts, the family '{result.Value.Original}' was renamed to '{result.Value.Renamed}'.");
            _logger.LogInformation(
                "Family renamed from {OriginalFamilyName} to {NewFamilyName} to avoid conflicts.", 
                result.Value.Original, result.Value.Renamed);
        }
    }
    
    /// <summary>
    /// Throws when the id is not a FamilySymbol, when no free name is found, or when the user has
    /// no country.
    /// </summary>
    private async Task<ElementType?> DuplicateSymbolAndSetParameters(Document doc, IItem item, string typeName,
        BrivaVikItemSchema schema, ElementId extistingSymbolId)
    {
        if (doc.GetElement(extistingSymbolId) is not FamilySymbol symbol)
        {
            throw new InvalidOperationException("Family symbol for duplication not found");
        }

        ElementType? newType = null;
        var sequenceNumber = 0;
        const int maxSequenceNumber = 10;

        // Tries "typeName", then "typeName 1" up to "typeName 9", ten names in all. If "Plate" and
        // "Plate 1" are taken, the result is "Plate 2". Only Revit's ArgumentException moves to
        // the next name; any other exception ends the method.
        while (newType == null && sequenceNumber < maxSequenceNumber)
        {
            try
            {
                string uniqueTypeName = sequenceNumber == 0 ? typeName : $"{typeName} {sequenceNumber}";
                newType = symbol.Duplicate(uniqueTypeName);
            }
            catch (Autodesk.Revit.Exceptions.ArgumentException)
            {
                sequenceNumber++;
            }
        }

        if (newType == null)
        {
            _logger.LogError("Failed to duplicate family symbol: {SymbolName} after renaming attempts", typeName);
            throw new InvalidOperationException("Family symbol duplication failed");
        }

        // Each parameter is set only if the type has it. The country, however, must exist, or the
        // method throws even though its parameter might be absent.
        newType.FindParameter(new Guid(Application.ShortCodeParamGuid))?.Set(item.ShortCode);
        var country = _user.GetCountry() ?? throw new InvalidOperationException("Country is null");
        newType.FindParameter(new Guid(Application.CountryParamGuid))?.Set(country.Code);

        // The schema is what later lets the item-code lookup in LoadAsync find and reuse this
        // type.
        _storage.Save(newType, schema);

        return newType ?? throw new InvalidOperationException("Family symbol is not duplicated");
    }
    public BrivaVikItemSchema CreateSchema(IItem item, WaCategory category, IEnumerable<IConfiguratorFilter> filters)
    {
        var schema = new BrivaVikItemSchema()
        {
            ItemCode = item.ItemCode,
            Category = category,
            RevitFamilyName = item.RevitFamilyName,
            AppVersion = System.Reflection.Assembly.GetExecutingAssembly().GetVersion(false),
        };
        
        // A null filters argument gives an empty list. Only ConfiguratorFilter instances are kept;
        // other IConfiguratorFilter implementations are dropped silently.
        schema.Filters = filters?
            .OfType<ConfiguratorFilter>()
            .ToList() ?? new List<ConfiguratorFilter>();
        
        return schema;
    }
}
