using System;
using System.Windows;
using FennoLio.Core.Common;
using FennoLio.Core.Common.Abstractions;
using FennoLio.Core.Common.Models;
using FennoLio.Core.User;
using FennoLio.UI.Styles;
using BrivaVik.Common.Models;

namespace BrivaVik.Views;

/// <summary>
/// Shows and changes the user preferences: country, WA and plate placement elevations, plates
/// grouping distance and theme. Nothing is stored until Save; Cancel or closing leaves them as
/// they were.
/// </summary>
public partial class SettingsView : Window
{
    private readonly IUserService<UserPreferences> _userService;
    private readonly ITaskMessageService _taskMessageService;

    public SettingsView(IUserService<UserPreferences> userService, ITaskMessageService taskMessageService)
    {
        InitializeComponent();
        ThemeResources.Apply(Resources);
        _userService = userService;
        _taskMessageService = taskMessageService;

        CountryComboBox.ItemsSource = Countries.Get();
        // Country equality is by code and name, so the stored copy selects the listed entry.
        CountryComboBox.SelectedItem = _userService.GetCountry();

        // Settings never saved read as null and show the defaults.
        WaPlacementElevationTextBox.Text = (_userService.TryGetPreference<int?>(nameof(UserPreferences.WaPlacementElevation))
                                            ?? UserPreferences.DefaultWaPlacementElevation).ToString();
        PlatePlacementElevationTextBox.Text = (_userService.TryGetPreference<int?>(nameof(UserPreferences.PlatePlacementElevation))
                                               ?? UserPreferences.DefaultPlatePlacementElevation).ToString();
        PlatesGroupingDistanceTextBox.Text = (_userService.TryGetPreference<int?>(nameof(UserPreferences.PlatesGroupingDistance))
                                              ?? UserPreferences.DefaultPlatesGroupingDistance).ToString();

        ThemeComboBox.ItemsSource = Enum.GetValues<Theme>();
        ThemeComboBox.SelectedItem = Enum.Parse<Theme>(_userService.TryGetPreference<string>(nameof(UserPreferences.Theme))
                                                       ?? nameof(Theme.Light));
    }

    private void SaveButton_Click(object sender, RoutedEventArgs e)
    {
        if (!int.TryParse(WaPlacementElevationTextBox.Text, out var waPlacementElevation) ||
            !int.TryParse(PlatePlacementElevationTextBox.Text, out var platePlacementElevation) ||
            !int.TryParse(PlatesGroupingDistanceTextBox.Text, out var platesGroupingDistance))
        {
            _taskMessageService.SetTitle(Application.Title + " - Settings");
            _taskMessageService.Warning("The elevations and the grouping distance must be whole numbers of millimetres.");
            return;
        }

        _userService.SavePreference(nameof(UserPreferences.WaPlacementElevation), waPlacementElevation);
        _userService.SavePreference(nameof(UserPreferences.PlatePlacementElevation), platePlacementElevation);
        _userService.SavePreference(nameof(UserPreferences.PlatesGroupingDistance), platesGroupingDistance);

        var theme = (Theme)ThemeComboBox.SelectedItem;
        _userService.SavePreference(nameof(UserPreferences.Theme), theme.ToString());
        // Windows opened from now on take the new theme.
        ThemeResources.Current = theme;

        // Stored last: a different country raises CountryChanging, and the configurators re-filter
        // to it.
        _userService.SetCountry((Country)CountryComboBox.SelectedItem);

        DialogResult = true;
    }
}
