/*
 * Bundles what one overwrite needs: the configuration and item to switch to, the Revit elements to
 * change, and the filters passed on when the new family type is loaded. OverwriteService.Overwrite
 * reads these to load the type and reassign each family instance in Elements, which is the only
 * member that can be replaced after construction.
 */
using Autodesk.Revit.DB;
using FennoLio.Core.Configurators.Common.Abstractions;
using FennoLio.Core.Configurators.Filtering.Abstractions;
using BrivaVik.Common.Abstractions;
using System.Collections.Generic;

namespace BrivaVik.Services
{
    public class OverwriteGroup<TConfiguration, TItem>
        where TConfiguration : class, IConfiguratorConfiguration, IWaConfiguration, new()
        where TItem : class, IItem, new()
    {
        public OverwriteGroup(TConfiguration targetConfiguration, TItem targetItem, IEnumerable<Element> elements, IEnumerable<IConfiguratorFilter> filters)
        {
            TargetConfiguration = targetConfiguration;
            TargetItem = targetItem;
            Elements = elements;
            Filters = filters;
        }

        public TConfiguration TargetConfiguration { get; private set; }
        public TItem TargetItem { get; }
        public IEnumerable<Element> Elements { get; set; }
        public IEnumerable<IConfiguratorFilter> Filters { get; }
    }
}
