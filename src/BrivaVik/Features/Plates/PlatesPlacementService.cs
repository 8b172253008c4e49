using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using FennoLio.Core.Configurators.Filtering.Abstractions;
using FennoLio.Core.User;
using FennoLio.Extensions;
using BrivaVik.Common.Abstractions;
using BrivaVik.Common.Entites.Plate;
using BrivaVik.Common.Models;
using BrivaVik.Common.ValueObjects;
using BrivaVik.Features.Reporting;
using BrivaVik.Features.WaFunctions;
using BrivaVik.Persistence;
using Microsoft.Extensions.Logging;

namespace BrivaVik.Features.Plates;

/// <summary>
/// Puts plates on the selected wiring accessories: neighbouring items of one size and facing are
/// grouped, each group gets the first plate of the chosen configurations that fits it, and what
/// could not be plated is reported in one window at the end.
/// </summary>
public class PlatesPlacementService(
    IValidationService validationService,
    RepositoryWA repositoryWa,
    RepositoryPlates repositoryPlates,
    PlatesGroupingService groupingService,
    WiringAccessoryGroupValidator groupValidator,
    IConfigurationLoadingService configurationLoadingService,
    PlacementCleaningService<PlateConfiguration> cleaningService,
    IOperationReporter reporter,
    IUserService<UserPreferences> user,
    ILogger<PlatesPlacementService> logger)
{
    /// <summary>
    /// Items whose facings differ by more than one degree never share a plate.
    /// </summary>
    private const double RotationToleranceRadians = Math.PI / 180;

    /// <summary>
    /// The configurations are the plate configurations the user's selection leaves; a group takes
    /// the first that fits it. Opens its own transactions, so no transaction may be open.
    /// </summary>
    public async Task PlacePlatesAsync(UIDocument uiDoc, IList<PlateConfiguration> configurations, IEnumerable<IConfiguratorFilter> filters)
    {
        var doc = uiDoc.Document;
        reporter.Reset();

        var items = CollectItems(uiDoc.GetSelectedElements(validationService.IsBrivaVikWiringAccessory));
        // The default distance holds while the user has saved no settings.
        var distance = (user.TryGetPreference<int?>(nameof(UserPreferences.PlatesGroupingDistance))
                        ?? UserPreferences.DefaultPlatesGroupingDistance).FromMillimeters();
        var groups = groupingService.Group(items, distance, RotationToleranceRadians).ToList();

        using (var transaction = new Transaction(doc, $"{Application.Title} - Place plates"))
        {
            transaction.Start();
            // Loaded types by plate item code, so groups taking the same plate load it once.
            var symbols = new Dictionary<string, FamilySymbol>(StringComparer.OrdinalIgnoreCase);
            foreach (var group in groups)
            {
                if (await TryCreateDefinition(group, configurations, filters, symbols) is PlateDefinition definition)
                {
                    PlacePlate(doc, definition);
                }
            }

            transaction.Commit();
        }

        foreach (var error in cleaningService.RunCleanup(doc))
        {
            logger.LogError("{CleanupError}", error);
        }

        reporter.Flush();
    }

    /// <summary>
    /// Elements whose item is not in the catalogue are reported and left out.
    /// </summary>
    private List<WiringAccessoryItem> CollectItems(IEnumerable<Element> elements)
    {
        var items = new List<WiringAccessoryItem>();
        foreach (var element in elements)
        {
            var schema = validationService.TryGetBrivaVikItemSchema(element)!;
            if (repositoryWa.TryGetItem(schema) is null)
            {
                reporter.Add(new OperationError(
                    OperationErrorCode.ItemNotFoundInDatabase,
                    [element.Id],
                    new Dictionary<string, string>
                    {
                        [OperationError.MetaKeys.ItemCode] = schema.ItemCode,
                        [OperationError.MetaKeys.ElementName] = element.Name
                    }));
                continue;
            }

            items.Add(new WiringAccessoryItem(element, schema));
        }

        return items;
    }

    /// <summary>
    /// Null, with the reason reported, when no configuration of the right size and range has a
    /// plate type of the group's orientation and item count, or its type does not load.
    /// </summary>
    private async Task<PlateDefinition?> TryCreateDefinition(WiringAccessoryGroup group, IList<PlateConfiguration> configurations,
        IEnumerable<IConfiguratorFilter> filters, IDictionary<string, FamilySymbol> symbols)
    {
        var sized = configurations.Where(group.IsSizeMatching).ToList();
        if (sized.Count == 0)
        {
            Report(group.DoublePlateRequired ? OperationErrorCode.DoublePlateRequired : OperationErrorCode.GroupNoMatchingPlateType, group.Items);
            return null;
        }

        var matching = sized.Where(c => groupValidator.GetItemsNotMatchingConfiguration(group, c).Count == 0).ToList();
        if (matching.Count == 0)
        {
            Report(OperationErrorCode.ItemNotMatchingConfiguration, groupValidator.GetItemsNotMatchingConfiguration(group, sized[0]));
            return null;
        }

        foreach (var configuration in matching)
        {
            foreach (var plateItem in repositoryPlates.TryGetItems([configuration]))
            {
                var plateType = repositoryPlates.PlateTypes.FirstOrDefault(t => t.Name.Equals(plateItem.Function, StringComparison.OrdinalIgnoreCase));
                if (plateType is null || !group.IsPlateTypeValid(plateType)) continue;

                if (!symbols.TryGetValue(plateItem.ItemCode, out var symbol))
                {
                    symbol = await configurationLoadingService.LoadAsync(plateItem, configuration.GetSymbolName(plateItem), WaCategory.Plate, filters) as FamilySymbol;
                    if (symbol is null)
                    {
                        logger.LogError("No family type could be loaded for plate item {ItemCode}", plateItem.ItemCode);
                        continue;
                    }

                    if (!symbol.IsActive) symbol.Activate();
                    symbols[plateItem.ItemCode] = symbol;
                }

                return new PlateDefinition(group, configuration, plateType, symbol);
            }
        }

        Report(OperationErrorCode.GroupNoMatchingPlateType, group.Items);
        return null;
    }

    /// <summary>
    /// Spreads the items along the group axis at the configuration's centre-to-centre distance and
    /// puts the plate at their centre, on their common host or else on a temporary placement face
    /// in their plane, oriented like the item nearest the centre.
    /// </summary>
    private void PlacePlate(Document doc, PlateDefinition definition)
    {
        var group = definition.Group;
        foreach (var (element, target) in group.GetOptimizedLocations(definition.Configuration.CenterToCenterDistance))
        {
            ElementTransformUtils.MoveElement(doc, element.Id, target - element.GetLocationPoint());
        }

        var center = group.Center;
        var transform = ((FamilyInstance)group.Items.Select(i => i.Element).GetClosest(center)).GetTransform();
        group.HostId = groupValidator.GetCommonHostId(group);
        var host = group.HostId is null ? CreatePlacementFace(doc, center, transform) : doc.GetElement(group.HostId);

        doc.Create.NewFamilyInstance(center, definition.Symbol, transform.BasisX, host, StructuralType.NonStructural);
    }

    /// <summary>
    /// A thin generic model through the point, in the plane of the transform's X and Y axes. The
    /// cleanup deletes it after the placement.
    /// </summary>
    private DirectShape CreatePlacementFace(Document doc, XYZ center, Transform transform)
    {
        var face = Plane.CreateByOriginAndBasis(center, transform.BasisX, transform.BasisY).ToSolid(doc).Visualize(doc);
        cleaningService.AddAutoPlacementShape(face);
        return face;
    }

    /// <summary>
    /// One error for the items, listing each with its function and item code.
    /// </summary>
    private void Report(OperationErrorCode code, IEnumerable<WiringAccessoryItem> items)
    {
        var list = items.ToList();
        reporter.Add(new OperationError(
            code,
            list.Select(i => i.Element.Id).ToList(),
            groupItems: list.Select(i =>
            {
                var item = repositoryWa.TryGetItem(i.Schema);
                return new OperationErrorItem([i.Element.Id], item?.Function ?? string.Empty, i.Schema.ItemCode, item?.Image);
            }).ToList()));
    }
}
