using System.Windows;
using System.Windows.Controls;
using Autodesk.Revit.UI;
using FennoLio.Configurator.Abstractions;
using FennoLio.Core.Common.Models;
using FennoLio.Core.Configurators.Filtering.Abstractions;
using FennoLio.Core.Configurators.Filtering.Models;
using FennoLio.Core.User;
using FennoLio.Extensions;
using BrivaVik.Common.Dtos;
using BrivaVik.Common.Entites.WA;
using BrivaVik.Common.Entites.WA.Item;
using BrivaVik.Common.Factories;
using BrivaVik.Common.Mappings;
using BrivaVik.Common.Models;
using BrivaVik.Common.ValueObjects;
using BrivaVik.Features.Placement;
using BrivaVik.Infrastructure;
using BrivaVik.Persistence;
using BrivaVik.Services;
using BrivaVik.Views.Overwrite;
using Nice3point.Revit.Extensions;
using Nice3point.Revit.Toolkit;
using Nice3point.Revit.Toolkit.External.Handlers;

namespace BrivaVik.Views.TabItems;

/// <summary>
/// The wiring accessory configurator: the selectors narrow the WA configurations of the user's
/// country, and once they leave one configuration its functions are offered as image buttons that
/// place the function's item. The last item chosen and the selection it was chosen with are kept in
/// the user preferences and shown again on the next start.
/// </summary>
public partial class WaConfiguratorItem : TabItem
{
    private readonly RepositoryWA _repository;
    private readonly IUserService<UserPreferences> _userService;
    private readonly PlacementService<WaConfiguration, BaseItem> _placementService;
    private readonly PickService<WaConfiguration, BaseItem> _pickService;
    private readonly ActionEventHandler _externalEvent;
    /// <summary>
    /// Host registers a configurator description for plates only, so the WA one is built here.
    /// </summary>
    private readonly IContainerConfiguration _containerConfiguration = ConfiguratorConfigurationFactory.Create<WaConfiguration>();

    public WaConfiguratorItem(RepositoryWA repository, IUserService<UserPreferences> userService,
        PlacementService<WaConfiguration, BaseItem> placementService, PickService<WaConfiguration, BaseItem> pickService,
        ActionEventHandler externalEvent)
    {
        InitializeComponent();
        _repository = repository;
        _userService = userService;
        _placementService = placementService;
        _pickService = pickService;
        _externalEvent = externalEvent;

        Configurator.FiltersChanged += (_, _) => UpdateFunctions();
        _userService.CountryChanging += (_, country) => BuildConfigurator(country);
        BuildConfigurator(_userService.GetCountry());
    }

    /// <summary>
    /// Builds the selectors over the country's configurations, with the kept selection, and offers
    /// its functions.
    /// </summary>
    private void BuildConfigurator(Country country)
    {
        FunctionsList.ItemsSource = null;
        if (ConfiguratorTab.Build(Configurator, _containerConfiguration, _repository, country,
                _userService.TryGetPreference<IList<ConfiguratorFilter>>(nameof(UserPreferences.SelectedWaFunctionFilters)),
                _userService.TryGetPreference<string>(nameof(UserPreferences.SelectedWaItemCode))))
        {
            UpdateFunctions();
        }
    }

    /// <summary>
    /// Offers the functions of the configuration the selectors leave; none while they leave
    /// several.
    /// </summary>
    private void UpdateFunctions()
    {
        var configurations = Configurator.GetConfigurationsFromVisibleSelections<WaConfiguration>().ToList();
        FunctionsList.ItemsSource = configurations.Count != 1
            ? null
            : _repository.TryGetItems(configurations).Select(item =>
            {
                var function = _repository.Functions.FirstOrDefault(f => f.Name.Equals(item.Function, StringComparison.OrdinalIgnoreCase));
                return function is null ? item.ToDto((byte[])null) : item.ToDto(function.Description, function.SmallImage);
            }).ToList();
    }

    private void SaveSelection(string itemCode, IList<IConfiguratorFilter> filters)
    {
        _userService.SavePreference(nameof(UserPreferences.SelectedWaItemCode), itemCode);
        ConfiguratorTab.SaveSelection(_userService, nameof(UserPreferences.SelectedWaFunctionFilters), filters);
    }

    private void FunctionButton_Click(object sender, RoutedEventArgs e) => _externalEvent.RaiseSafe(async _ =>
    {
        if (Context.ActiveUiDocument is not UIDocument uiDoc) return;

        var item = ((ConfiguratorItemDto)((FrameworkElement)sender).DataContext).FromDto(_repository);
        var filters = Configurator.GetCurrentSelection();
        SaveSelection(item.ItemCode, filters);
        await _placementService.PlaceAsync(uiDoc, _repository.GetByCode(item.ConfigurationCode), item.Function, filters);
    });

    private void PickButton_Click(object sender, RoutedEventArgs e) => _externalEvent.RaiseSafe(async _ =>
    {
        if (Context.ActiveUiDocument is not UIDocument uiDoc) return;

        // A picked item of another country switches the user's country first, which rebuilds the
        // selectors through CountryChanging before they are set to the item's configuration.
        _pickService.Pick(uiDoc, WaCategory.WiringAccessory, Configurator, null, (configurator, _, item) =>
        {
            SaveSelection(item.ItemCode, configurator.GetCurrentSelection());
            UpdateFunctions();
        });
    });

    private void OverwriteButton_Click(object sender, RoutedEventArgs e)
    {
        var overwriteView = Host.GetService<OverwriteView>();
        overwriteView.Show(Context.UiApplication.MainWindowHandle);
    }
}
