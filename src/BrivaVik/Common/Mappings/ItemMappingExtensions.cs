/*
 * Maps repository items to and from ConfiguratorItemDto. Going out, the DTO is built from the
 * item's code, configuration code, function, tooltip and image. Coming back, only the selected
 * item code is used to look up the item in a repository, so the rest of the DTO is ignored.
 */
using FennoLio.Core.Configurators.Common.Abstractions;

using BrivaVik.Common.Abstractions;
using BrivaVik.Common.Dtos;
using BrivaVik.Persistence;

using System;

namespace BrivaVik.Common.Mappings
{
    public static class ItemMappingExtensions
    {
        public static ConfiguratorItemDto ToDto(this IItem item, byte[] image)
        {
            // With no tooltip given, the item's Function is passed as both the function and the
            // tooltip.
            return new ConfiguratorItemDto(item.ItemCode, item.ConfigurationCode, item.Function, item.Function, image);
        }
        public static ConfiguratorItemDto ToDto(this IItem item, string tooltip, byte[] image)
        {
            return new ConfiguratorItemDto(item.ItemCode, item.ConfigurationCode, item.Function, tooltip, image);
        }
        /// <summary>
        /// Returns the repository's own item for the code rather than building one from the DTO, so
        /// edits to other DTO fields are not carried over.
        /// </summary>
        public static TItem FromDto<TConfiguration, TItem>(this ConfiguratorItemDto dto, RepositoryBase<TConfiguration, TItem> repository)
            where TConfiguration : class, IConfiguratorConfiguration, IWaConfiguration, new() 
            where TItem : class, IItem, new()
        {
            TItem item = repository.TryGetItem(dto.SelectedItemCode);
            // A null lookup result means the code is unknown, which is reported as an
            // ArgumentException rather than returned.
            if (item is null)
                throw new ArgumentException($"Item with code {dto.SelectedItemCode} not found in repository.");

            return item;
        }
    }
}
