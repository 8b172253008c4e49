using Autodesk.Revit.DB;
using FennoLio.Core.Configurators.Filtering.Abstractions;
using BrivaVik.Common.Abstractions;
using BrivaVik.Common.ValueObjects;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace BrivaVik.Features.WaFunctions;

/// <summary>
/// Gives the Revit type of a catalogue item, reusing, duplicating or loading it.
/// </summary>
public interface IConfigurationLoadingService
{
    /// <summary>
    /// Needs an open transaction. The type is named symbolName and carries the item's schema with
    /// the given category and filters.
    /// </summary>
    Task<ElementType> LoadAsync(IItem item, string symbolName, WaCategory waCategory, IEnumerable<IConfiguratorFilter> filters);
}
