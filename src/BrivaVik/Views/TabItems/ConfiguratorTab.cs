using System.Windows;
using FennoLio.Configurator.Abstractions;
using FennoLio.Configurator.Controls;
using FennoLio.Core.Common.Models;
using FennoLio.Core.Configurators.Common.Abstractions;
using FennoLio.Core.Configurators.Filtering.Abstractions;
using FennoLio.Core.Configurators.Filtering.Models;
using FennoLio.Core.User;
using BrivaVik.Common.Abstractions;
using BrivaVik.Common.Models;
using BrivaVik.Persistence;

namespace BrivaVik.Views.TabItems;

/// <summary>
/// What the two configurator tabs share: selectors over the configurations of the user's country,
/// and the selection they keep in the user preferences.
/// </summary>
internal static class ConfiguratorTab
{
    /// <summary>
    /// Builds the selectors over the country's configurations and shows the kept selection again
    /// while a configuration of the country still has all its values; otherwise the configuration
    /// of the kept item, when the country has it. Returns false, with the selectors hidden, for a
    /// country without configurations.
    /// </summary>
    public static bool Build<TConfiguration, TItem>(ConfiguratorControl configurator, IContainerConfiguration containerConfiguration,
        RepositoryBase<TConfiguration, TItem> repository, Country country, IList<ConfiguratorFilter> selection, string itemCode)
        where TConfiguration : class, IConfiguratorConfiguration, IWaConfiguration, new()
        where TItem : class, IItem, new()
    {
        var configurations = repository.Configurations.Where(c => c.Country == country.Code).ToList();
        configurator.Visibility = configurations.Count > 0 ? Visibility.Visible : Visibility.Collapsed;
        if (configurations.Count == 0) return false;

        var keyPropertyName = containerConfiguration.GetKeyPropertyName();
        var selected = selection?.Count > 0
            ? configurations.FirstOrDefault(c => selection.All(f =>
                string.Equals(c.GetPropertyValue(f.PropertyName), f.Value, StringComparison.OrdinalIgnoreCase)))
            : null;
        configurator.Build(containerConfiguration, configurations, selected?.GetPropertyValue(keyPropertyName));

        if (selected is not null)
        {
            foreach (var filter in selection.Where(f => f.PropertyName != keyPropertyName))
            {
                configurator.ApplyFilter(filter);
            }
        }
        else if (repository.TryGetItem(itemCode) is TItem item
                 && configurations.FirstOrDefault(c => c.Code == item.ConfigurationCode) is TConfiguration configuration)
        {
            configurator.SetCurrentConfiguration(configuration);
        }

        return true;
    }

    /// <summary>
    /// Keeps what the selectors show, which Build shows again.
    /// </summary>
    public static void SaveSelection(IUserService<UserPreferences> userService, string selectionName, IList<IConfiguratorFilter> selection)
    {
        userService.SavePreference<IList<ConfiguratorFilter>>(selectionName, selection.OfType<ConfiguratorFilter>().ToList());
    }
}
