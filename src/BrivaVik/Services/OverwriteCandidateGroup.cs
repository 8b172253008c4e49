using Autodesk.Revit.DB;
using FennoLio.Core.Configurators.Common.Abstractions;
using BrivaVik.Common.Abstractions;
using BrivaVik.Persistence;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BrivaVik.Services
{
    /// <summary>
    /// Placed elements of one item, with the items of the target configuration that can replace
    /// it. The picker lets the user choose among several target items.
    /// </summary>
    public class OverwriteCandidateGroup<TConfiguration, TItem>
        where TConfiguration : class, IConfiguratorConfiguration, IWaConfiguration, new()
        where TItem : class, IItem, new()
    {
        /// <summary>
        /// The item's configuration must be in the repository, or GetByCode throws. The target
        /// items are the target configuration's items with the item's function, compared ignoring
        /// case.
        /// </summary>
        public OverwriteCandidateGroup(RepositoryBase<TConfiguration, TItem> repository, TConfiguration targetConfiguration,
            TItem item, System.Windows.Media.ImageSource image)
        {
            Configuration = repository.GetByCode(item.ConfigurationCode);
            TargetConfiguration = targetConfiguration;
            Item = item;
            Image = image;
            TargetItems = repository.TryGetItems([targetConfiguration])
                .Where(i => i.Function.Equals(item.Function, StringComparison.OrdinalIgnoreCase))
                .ToList();
        }

        /// <summary>
        /// The configuration the placed item belongs to.
        /// </summary>
        public TConfiguration Configuration { get; }
        public TConfiguration TargetConfiguration { get; }
        public TItem Item { get; }

        /// <summary>
        /// The image of the item's function or plate type; null when there is none.
        /// </summary>
        public System.Windows.Media.ImageSource Image { get; }
        public IList<Element> Elements { get; } = new List<Element>();
        public IEnumerable<TItem> TargetItems { get; }
    }
}
