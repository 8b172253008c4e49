/*
 * Lets the user pick one target WA configuration and overwrite the selected placed accessories
 * with it. The constructor keeps only the configurations of the user's country and builds the
 * configurator from them. The click handler checks in turn for exactly one target, a Revit
 * selection, and at least one candidate group. It warns and stops at the first failing check, and
 * otherwise hands the groups to the picker.
 */
using System.Windows;
using Autodesk.Revit.UI;
using FennoLio.Core.Common.Abstractions;
using FennoLio.Core.User;
using FennoLio.Extensions;
using FennoLio.UI.Styles;
using BrivaVik.Common.Entites.WA;
using BrivaVik.Common.Entites.WA.Item;
using BrivaVik.Common.Factories;
using BrivaVik.Common.Models;
using BrivaVik.Persistence;
using BrivaVik.Services;
using Nice3point.Revit.Toolkit;

namespace BrivaVik.Views.Overwrite;

/// <summary>
/// Chooses the target configuration among the WA configurations of the user's country, collects the
/// overwrite candidates from the elements selected in Revit, and opens the candidate picker.
/// </summary>
public partial class OverwriteView : Window
{
    private readonly OverwriteService<WaConfiguration, BaseItem> _overwriteService;
    private readonly ITaskMessageService _taskMessageService;
    /// <summary>
    /// False when the country has no configurations; the configurator is then never built, so the
    /// click handler must not query it.
    /// </summary>
    private readonly bool _hasConfigurations;

    public OverwriteView(RepositoryWA repository, IUserService<UserPreferences> userService,
        OverwriteService<WaConfiguration, BaseItem> overwriteService, ITaskMessageService taskMessageService)
    {
        InitializeComponent();
        ThemeResources.Apply(Resources);
        _overwriteService = overwriteService;
        _taskMessageService = taskMessageService;
        // The title is set before any warning this window can show.
        _taskMessageService.SetTitle(Application.Title + " - Overwrite");

        var country = userService.GetCountry();
        // Country codes are compared with ==, so case matters here, unlike the repository's code
        // lookups.
        var configurations = repository.Configurations.Where(c => c.Country == country.Code).ToList();
        _hasConfigurations = configurations.Count > 0;
        if (_hasConfigurations)
        {
            Configurator.Build(ConfiguratorConfigurationFactory.Create<WaConfiguration>(), configurations);
        }
    }

    private void OverwriteButton_Click(object sender, RoutedEventArgs e)
    {
        // A country without configurations leaves the configurator unbuilt and offers no target.
        var targets = _hasConfigurations
            ? Configurator.GetConfigurationsFromVisibleSelections<WaConfiguration>().ToList()
            : [];
        // Both zero and several remaining configurations stop here; targets[0] below relies on
        // exactly one.
        if (targets.Count != 1)
        {
            _taskMessageService.Warning("Choose the selectors until they leave a single target configuration.");
            return;
        }

        // Without an active document the list is empty and gets the same warning as an empty
        // selection.
        var elements = Context.ActiveUiDocument?.GetSelectedElements() ?? [];
        if (elements.Count == 0)
        {
            _taskMessageService.Warning("Select the placed wiring accessories to overwrite.");
            return;
        }

        var groups = _overwriteService.CollectOverwriteCandidateGroups(elements, targets[0]);
        if (groups.Count == 0)
        {
            _taskMessageService.Warning("None of the selected elements is a placed wiring accessory of the catalogue.");
            return;
        }

        _overwriteService.ShowOverwriteCandidatePicker(groups);
    }

    private void CloseButton_Click(object sender, RoutedEventArgs e)
    {
        Close();
    }
}
