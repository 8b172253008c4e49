using System.Windows;
using System.Windows.Controls;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using FennoLio.Configurator.Abstractions;
using FennoLio.Core.Common.Models;
using FennoLio.Core.Configurators.Filtering.Abstractions;
using FennoLio.Core.Configurators.Filtering.Models;
using FennoLio.Core.User;
using FennoLio.Extensions;
using BrivaVik.Common.Entites.Plate;
using BrivaVik.Common.Models;
using BrivaVik.Common.ValueObjects;
using BrivaVik.Features.Plates;
using BrivaVik.Persistence;
using BrivaVik.Services;
using Nice3point.Revit.Toolkit;
using Nice3point.Revit.Toolkit.External.Handlers;

namespace BrivaVik.Views.TabItems;

/// <summary>
/// The plates configurator: the selectors narrow the plate configurations of the user's country,
/// and the plates of the configurations they leave are put on the selected wiring accessories or
/// replace the selected plates. The last plate picked and the selection used are kept in the user
/// preferences and shown again on the next start.
/// </summary>
public partial class PlatesConfiguratorItem : TabItem
{
    private readonly RepositoryPlates _repository;
    private readonly IUserService<UserPreferences> _userService;
    private readonly IContainerConfiguration _containerConfiguration;
    private readonly PlatesPlacementService _platesPlacementService;
    private readonly PickService<PlateConfiguration, PlateItem> _pickService;
    private readonly OverwriteService<PlateConfiguration, PlateItem> _overwriteService;
    private readonly ActionEventHandler _externalEvent;
    private bool _hasConfigurations;

    public PlatesConfiguratorItem(RepositoryPlates repository, IUserService<UserPreferences> userService,
        IContainerConfiguration containerConfiguration, PlatesPlacementService platesPlacementService,
        PickService<PlateConfiguration, PlateItem> pickService, OverwriteService<PlateConfiguration, PlateItem> overwriteService,
        ActionEventHandler externalEvent)
    {
        InitializeComponent();
        _repository = repository;
        _userService = userService;
        _containerConfiguration = containerConfiguration;
        _platesPlacementService = platesPlacementService;
        _pickService = pickService;
        _overwriteService = overwriteService;
        _externalEvent = externalEvent;

        _userService.CountryChanging += (_, country) => BuildConfigurator(country);
        BuildConfigurator(_userService.GetCountry());
    }

    private void BuildConfigurator(Country country)
    {
        _hasConfigurations = ConfiguratorTab.Build(Configurator, _containerConfiguration, _repository, country,
            _userService.TryGetPreference<IList<ConfiguratorFilter>>(nameof(UserPreferences.SelectedPlatesFilters)),
            _userService.TryGetPreference<string>(nameof(UserPreferences.SelectedPlateItemCode)));
    }

    private void SaveFilters(IList<IConfiguratorFilter> filters)
    {
        ConfiguratorTab.SaveSelection(_userService, nameof(UserPreferences.SelectedPlatesFilters), filters);
    }

    private void PlacePlatesButton_Click(object sender, RoutedEventArgs e) => _externalEvent.RaiseSafe(async _ =>
    {
        if (!_hasConfigurations || Context.ActiveUiDocument is not UIDocument uiDoc) return;

        var filters = Configurator.GetCurrentSelection();
        SaveFilters(filters);
        await _platesPlacementService.PlacePlatesAsync(uiDoc,
            Configurator.GetConfigurationsFromVisibleSelections<PlateConfiguration>().ToList(), filters);
    });

    private void PickButton_Click(object sender, RoutedEventArgs e) => _externalEvent.RaiseSafe(async _ =>
    {
        if (Context.ActiveUiDocument is not UIDocument uiDoc) return;

        // A picked plate of another country switches the user's country first, which rebuilds the
        // selectors through CountryChanging before they are set to the plate's configuration.
        _pickService.Pick(uiDoc, WaCategory.Plate, Configurator, null, (configurator, _, item) =>
        {
            _userService.SavePreference(nameof(UserPreferences.SelectedPlateItemCode), item.ItemCode);
            SaveFilters(configurator.GetCurrentSelection());
        });
    });

    private void OverwritePlatesButton_Click(object sender, RoutedEventArgs e) => _externalEvent.RaiseSafe(async _ =>
    {
        if (!_hasConfigurations || Context.ActiveUiDocument is not UIDocument uiDoc) return;

        var filters = Configurator.GetCurrentSelection();
        IList<(Element Element, string Error)> results;
        // Swapping types changes the model, and OverwritePlates opens no transaction of its own.
        using (var transaction = new Transaction(uiDoc.Document, $"{Application.Title} - Overwrite plates"))
        {
            transaction.Start();
            results = await _overwriteService.OverwritePlates(uiDoc.GetSelectedElements(),
                Configurator.GetConfigurationsFromVisibleSelections<PlateConfiguration>().ToList(), filters);
            transaction.Commit();
        }

        _overwriteService.PrintReport(results, Context.UiApplication, "Overwrite plates");
    });
}
