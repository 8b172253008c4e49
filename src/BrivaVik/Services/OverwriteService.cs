/*
 * Replaces the family type of placed Revit instances with types from a chosen wiring accessory or
 * plate configuration. CollectOverwriteCandidateGroups groups elements by their current item and
 * SplitCandidates sorts groups by how many target items they offer. The picker view then lets the
 * user choose. Overwrite loads one symbol per group and reassigns its family instances through
 * OverwriteInstances and OverwriteIstance. OverwritePlates instead maps each plate to an item of
 * the selected configurations by Function, reusing loaded types from _usedPlatesSymbolsCache
 * within one call. Failures come back as entries with error text, which PrintReport lists.
 */
using Autodesk.Revit.DB;
using FennoLio.Core.Configurators.Common.Abstractions;
using FennoLio.Core.Configurators.Filtering.Abstractions;
using FennoLio.Core.Extensions;
using FennoLio.Extensions.Guards;
using FennoLio.UI.Extensions;
using FennoLio.Views.Shell;
using FennoLio.Views.Shell.Extentions;
using BrivaVik.Common.Abstractions;
using BrivaVik.Common.Entites.Plate;
using BrivaVik.Common.Entites.WA;
using BrivaVik.Common.Schemas;
using BrivaVik.Common.ValueObjects;
using BrivaVik.Features.WaFunctions;
using BrivaVik.Persistence;
using BrivaVik.Views;
using Microsoft.Extensions.Logging;
using Nice3point.Revit.Extensions;
using Nice3point.Revit.Toolkit.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace BrivaVik.Services
{
    public class OverwriteService<TConfiguration, TItem>
        where TConfiguration : class, IConfiguratorConfiguration, IWaConfiguration, new()
        where TItem : class, IItem, new()
    {
        private readonly IValidationService _validationService;
        /// <summary>
        /// Holds symbols loaded during the current OverwritePlates call, keyed by replacement item
        /// code. It is cleared at the start of each call, so a symbol is reused only within one
        /// run.
        /// </summary>
        private readonly IList<(FamilySymbol Symbol, string ItemCode)> _usedPlatesSymbolsCache;
        private readonly ILogger<OverwriteService<TConfiguration, TItem>> _logger;
        private readonly IConfigurationLoadingService _configurationLoadingService;
        private readonly RepositoryBase<TConfiguration, TItem> _repository;
        private readonly WaCategory _waCategory;

        public OverwriteService(IValidationService validationService, IConfigurationLoadingService configurationLoadingService,
            RepositoryBase<TConfiguration, TItem> repository, ILogger<OverwriteService<TConfiguration, TItem>> logger)
        {
            _validationService = validationService;
            _logger = logger;
            _configurationLoadingService = configurationLoadingService;
            _repository = repository;
            // Fixes the category from the configuration type: WaConfiguration gives
            // WiringAccessory, PlateConfiguration gives Plate, and any other type makes
            // construction throw, so every later category branch sees one of these two values.
            _waCategory = typeof(TConfiguration) switch
            {
                Type t when t == typeof(WaConfiguration) => WaCategory.WiringAccessory,
                Type t when t == typeof(PlateConfiguration) => WaCategory.Plate,
                _ => throw new ArgumentOutOfRangeException()
            };
            _usedPlatesSymbolsCache = new List<(FamilySymbol Symbol, string ItemCode)>();
        }
        /// <summary>
        /// Walks the elements once and puts each into the first existing group whose configuration
        /// code, item code and function match its item, ignoring case, or else into a new group.
        /// Elements without a schema, that are not family instances, or whose item code is not in
        /// the repository are dropped silently. For example, three instances where two carry item
        /// A1 and one carries B2 give two groups, the first holding two elements; group order
        /// follows first appearance.
        /// </summary>
        public IList<OverwriteCandidateGroup<TConfiguration, TItem>> CollectOverwriteCandidateGroups(IList<Element> elements, TConfiguration targetConfiguration)
        {
            elements.ThrowIfNullOrEmpty(nameof(elements));
            targetConfiguration.ThrowIfNull(nameof(targetConfiguration));

            IList<OverwriteCandidateGroup<TConfiguration, TItem>> overwriteCandidateGroups = new List<OverwriteCandidateGroup<TConfiguration, TItem>>();
            foreach (Element element in elements)
            {
                if (_validationService.TryGetBrivaVikItemSchema(element) is not BrivaVikItemSchema schema)
                {
                    continue;
                }

                if (element is not FamilyInstance)
                {
                    continue;
                }
                if (_repository.TryGetItem(schema.ItemCode) is not TItem item)
                {
                    continue;
                }
                if (overwriteCandidateGroups.FirstOrDefault(c =>
                    c.Configuration.Code.Equals(item.ConfigurationCode, StringComparison.OrdinalIgnoreCase) &&
                    c.Item.ItemCode.Equals(item.ItemCode, StringComparison.OrdinalIgnoreCase) &&
                    c.Item.Function.Equals(item.Function, StringComparison.OrdinalIgnoreCase))
                    is OverwriteCandidateGroup<TConfiguration, TItem> existingCandidate)
                {
                    existingCandidate.Elements.Add(element);
                    continue;
                }

                // The preview image is found by matching item.Function against function names for
                // wiring accessories or plate type names for plates. It stays null when the
                // repository is not the expected subtype or no name matches.
                System.Windows.Media.ImageSource image = null;
                if (_waCategory == WaCategory.WiringAccessory)
                {
                    image = (_repository as RepositoryWA)?.Functions
                    .FirstOrDefault(f => f.Name.Equals(item.Function, StringComparison.OrdinalIgnoreCase))?.LargeImage.ToImageSource();
                }
                else if (_waCategory == WaCategory.Plate)
                {
                    image = (_repository as RepositoryPlates)?.PlateTypes
                    .FirstOrDefault(f => f.Name.Equals(item.Function, StringComparison.OrdinalIgnoreCase))?.LargeImage.ToImageSource();
                }

                OverwriteCandidateGroup<TConfiguration, TItem> candidate = new(_repository, targetConfiguration, item, image);
                candidate.Elements.Add(element);
                overwriteCandidateGroups.Add(candidate);
            }
            return overwriteCandidateGroups;
        }
        /// <summary>
        /// Builds three deferred LINQ queries, so nothing is filtered until the caller enumerates
        /// them, and TargetItems is read again on every enumeration. A group with null or empty
        /// TargetItems goes only to the third output, one with exactly one target item only to the
        /// first, and one with more only to the second.
        /// </summary>
        public void SplitCandidates(
            IEnumerable<OverwriteCandidateGroup<TConfiguration, TItem>> candidates,
            out IEnumerable<OverwriteCandidateGroup<TConfiguration, TItem>> candidatesWithOneItem,
            out IEnumerable<OverwriteCandidateGroup<TConfiguration, TItem>> candidatesWithMultipleItems,
            out IEnumerable<OverwriteCandidateGroup<TConfiguration, TItem>> candidatesWithoutItems)
        {
            candidatesWithOneItem = candidates.Where(c => c.TargetItems != null && c.TargetItems.Any() && c.TargetItems.Count() == 1);
            candidatesWithMultipleItems = candidates.Where(c => c.TargetItems != null && c.TargetItems.Any() && c.TargetItems.Count() > 1);
            candidatesWithoutItems = candidates.Where(c => c.TargetItems == null || !c.TargetItems.Any());
        }
        /// <summary>
        /// Creates a fresh picker view on each call, initialised with the groups and this service's
        /// category, and shows it with Revit's main window as owner when Focus returns false.
        /// </summary>
        public void ShowOverwriteCandidatePicker(IList<OverwriteCandidateGroup<TConfiguration, TItem>> overwriteCandidateGroups)
        {
            OverwriteCandidatePickerView view = new();
            view.Initialize(overwriteCandidateGroups, _waCategory);
            if (!view.Focus())
            {
                view.Show(Nice3point.Revit.Toolkit.Context.UiApplication.MainWindowHandle);
            }
        }
        /// <summary>
        /// Null configurations throw, while empty elements, an empty configuration list or
        /// configurations with no items in the repository return an empty list, the last two with a
        /// logged warning. Elements with no schema, not in the Plate category, not family
        /// instances, or whose item is unknown get no entry at all. Every other element gets one
        /// entry whose Error is null on success.
        /// </summary>
        public async Task<IList<(Element Element, string Error)>> OverwritePlates(IList<Element> elements,
            IList<TConfiguration> configurations, IEnumerable<IConfiguratorFilter> filters)
        {
            configurations.ThrowIfNull(nameof(configurations));
            _usedPlatesSymbolsCache.Clear();
            if (!elements.Any())
            {
                return [];
            }
            if (configurations.Count == 0)
            {
                _logger.LogWarning("No plate configurations provided for overwriting.");
                return [];
            }
            var configurationItems = _repository.TryGetItems(configurations);
            if (!configurationItems.Any())
            {
                _logger.LogWarning("No matching items found in the _repository for the provided configurations.");
                return [];
            }

            IList<(Element Element, string Error)> results = new List<(Element Element, string Error)>();

            foreach (Element element in elements)
            {
                if (_validationService.TryGetBrivaVikItemSchema(element) is not BrivaVikItemSchema schema)
                {
                    continue;
                }
                if (schema.Category != WaCategory.Plate)
                {
                    continue;
                }
                if (element is not FamilyInstance instance)
                {
                    continue;
                }

                TItem item = _repository.TryGetItem(schema.ItemCode);
                if (item == null)
                {
                    continue;
                }

                TConfiguration itemConfiguration = _repository.TryGetByCode(item.ConfigurationCode);

                // The element's current item must belong to a plate configuration in the
                // repository; otherwise the element is reported and left unchanged.
                if (itemConfiguration is not PlateConfiguration plateConfiguration)
                {
                    results.Add((element, $"No matching configuration found in the _repository for item with code '{item.ItemCode}'."));
                    continue;
                }

                // The replacement is the first item of the selected configurations with the same
                // Function as the item; later items with that Function are never used.
                TItem configurationItem = configurationItems.FirstOrDefault(i => i.Function.Equals(item.Function));

                // Function is compared with string.Equals, which is ordinal and case-sensitive,
                // unlike the case-insensitive comparisons elsewhere in this class; no match
                // reports the element.
                if (configurationItem == null)
                {
                    results.Add((element, $"No matching item found in selected configuration for item with code '{item.ItemCode}'."));
                    continue;
                }

                TConfiguration newItemConfiguration = _repository.GetByCode(configurationItem.ConfigurationCode);

                // A cache miss yields the default tuple, whose Symbol is null, which sends the
                // element down the load path; item codes match ignoring case.
                FamilySymbol usedPlateSymbol = _usedPlatesSymbolsCache.FirstOrDefault(t => t.ItemCode.Equals(configurationItem.ItemCode, StringComparison.OrdinalIgnoreCase)).Symbol;

                if (usedPlateSymbol == null)
                {
                    // A null symbol name reaches the loader as an empty string.
                    string typeName = newItemConfiguration.GetSymbolName(configurationItem) ?? "";
                    if (await _configurationLoadingService.LoadAsync(configurationItem, typeName, _waCategory, filters) is not FamilySymbol loadedSymbol)
                    {
                        results.Add((element, $"Failed to load new item type for item '{configurationItem.ItemCode}'."));
                        continue;
                    }
                    if (OverwriteIstance(instance, loadedSymbol))
                    {
                        _logger.LogInformation($"Successfully overwritten instance '{instance.Id}' with new symbol '{loadedSymbol.Name}'.");
                    }
                    else
                    {
                        results.Add((element, $"Failed to overwrite instance '{instance.Id}' with new symbol."));
                        continue;
                    }
                    // The symbol is cached only after an overwrite succeeds, so if the first
                    // instance fails, the next element with the same replacement item loads the
                    // type again. With five plates sharing one replacement item and no failures,
                    // LoadAsync runs once and the other four reuse the cached symbol.
                    _usedPlatesSymbolsCache.Add((loadedSymbol, configurationItem.ItemCode));
                    results.Add((element, null));
                    continue;
                }
                else
                {
                    if (OverwriteIstance(instance, usedPlateSymbol))
                    {
                        _logger.LogInformation($"Successfully reused existing symbol '{usedPlateSymbol.Name}' for instance '{instance.Id}'.");
                        results.Add((element, null));
                    }
                    else
                    {
                        results.Add((element, $"Failed to reuse existing symbol '{usedPlateSymbol.Name}'."));
                    }
                }
            }
            return results;
        }
        /// <summary>
        /// Applies the groups one after another, awaiting each before the next, and returns only
        /// the groups that failed, with their errors. An empty result means every group succeeded
        /// or the input was empty.
        /// </summary>
        public async Task<IList<(OverwriteGroup<TConfiguration, TItem> Group, string Error)>> Overwrite(IList<OverwriteGroup<TConfiguration, TItem>> overwriteGroups)
        {
            overwriteGroups.ThrowIfNull(nameof(overwriteGroups));
            if (!overwriteGroups.Any())
            {
                return [];
            }

            IList<(OverwriteGroup<TConfiguration, TItem> Group, string Error)> overwriteGroupsList = new List<(OverwriteGroup<TConfiguration, TItem> Group, string Error)>();
            foreach (OverwriteGroup<TConfiguration, TItem> group in overwriteGroups)
            {
                (OverwriteGroup<TConfiguration, TItem> Group, string Error) result = await Overwrite(group);
                if (result.Error != null)
                {
                    overwriteGroupsList.Add(result);
                    continue;
                }
            }
            return overwriteGroupsList;
        }
        /// <summary>
        /// Checks target item, then target configuration, then that Elements is not empty, and
        /// returns the first failure as the error. The symbol name comes from the target
        /// configuration with no empty-string fallback, unlike OverwritePlates. Elements that are
        /// not family instances are ignored, so a group made only of such elements loads the symbol
        /// and succeeds without changing anything.
        /// </summary>
        public async Task<(OverwriteGroup<TConfiguration, TItem> Group, string Error)> Overwrite(OverwriteGroup<TConfiguration, TItem> group)
        {
            group.ThrowIfNull(nameof(group));
            if (group.TargetItem == null)
            {
                return (group, "No target item selected for the overwrite candidate group.");
            }
            if (group.TargetConfiguration == null)
            {
                return (group, "No target configuration selected for the overwrite candidate group.");
            }
            if (!group.Elements.Any())
            {
                return (group, "No elements found in the overwrite candidate group.");
            }

            string typeName = group.TargetConfiguration.GetSymbolName(group.TargetItem);
            if (await _configurationLoadingService.LoadAsync(group.TargetItem, typeName, _waCategory, group.Filters) is not FamilySymbol newSymbol)
            {
                return (group, $"Failed to load new symbol for item '{group.TargetItem.ItemCode}'.");
            }

            List<FamilyInstance> productInstances = [.. group.Elements.OfType<FamilyInstance>().Where(e => e != null)];
            // OverwriteInstances is lazy: the instances are actually reassigned while the
            // following loop enumerates the results, and every instance is tried even after a
            // failure.
            IEnumerable<(bool Success, ElementId elementId)> overwriteResults = OverwriteInstances(productInstances, newSymbol);

            StringBuilder stringBuilder = new();
            foreach ((bool Success, ElementId elementId) in overwriteResults)
            {
                if (!Success)
                {
                    stringBuilder.AppendLine($"Failed to overwrite instance '{elementId}'.");
                    continue;
                }
            }
            // All failures are joined into one text, a line per failed instance id, which is both
            // logged and returned.
            if (stringBuilder.Length > 0)
            {
                _logger.LogError(stringBuilder.ToString());
                return (group, stringBuilder.ToString());
            }
            return (group, null);
        }

        /// <summary>
        /// As an iterator, this method runs nothing, not even the null checks, until the result is
        /// enumerated, and enumerating it twice reassigns the instances twice. Each pair carries
        /// whether the reassignment held and the instance id.
        /// </summary>
        public IEnumerable<(bool Success, ElementId ElementId)> OverwriteInstances(IEnumerable<FamilyInstance> instances, FamilySymbol symbol)
        {
            instances.ThrowIfNull(nameof(instances));
            symbol.ThrowIfNull(nameof(symbol));
            foreach (var instance in instances)
            {
                bool success = OverwriteIstance(instance, symbol);
                yield return (success, instance.Id);
            }

        }

        /// <summary>
        /// Activates the symbol when it is inactive, assigns it, then reads the instance's symbol
        /// back and returns false unless its id is valid and equal to the requested one. These are
        /// model changes, so Revit requires an open transaction around the call.
        /// </summary>
        public bool OverwriteIstance(FamilyInstance instance, FamilySymbol symbol)
        {
            instance.ThrowIfNull(nameof(instance));
            symbol.ThrowIfNull(nameof(symbol));

            if (!symbol.IsActive)
            {
                symbol.Activate();
            }
            instance.Symbol = symbol;

            if (!instance.Symbol.Id.IsValid() || instance.Symbol.Id != symbol.Id)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Does nothing when every result has a null Error. Otherwise it opens an 850 by 650 shell
        /// titled with the application title and the given title, and writes one line per failed
        /// result with its element id and error; successful results are not listed.
        /// </summary>
        public void PrintReport(IList<(Element Element, string Error)> results, Autodesk.Revit.UI.UIApplication uiApp, string title)
        {
            if (results.Any(r => r.Error != null))
            {
                HGShell shell = new(Application.Title + " - " + title, uiApp.MainWindowHandle);
                shell.SetHeight(650);
                shell.SetWidth(850);
                shell.WriteLine($"Errors occurred during the overwrite:\n", ShellColor.Black);
                foreach ((Element Element, string Error) result in results)
                {
                    if (result.Error != null)
                    {
                        shell.WriteLine($"[{result.Element.Id}]({result.Element.Id}) - {result.Error}", ShellColor.Black);
                    }
                }
            }
        }
    }
}
