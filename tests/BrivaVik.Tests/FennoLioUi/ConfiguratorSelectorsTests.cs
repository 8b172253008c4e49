using System.Collections.ObjectModel;
using System.ComponentModel;
using FennoLio.Configurator.Abstractions;
using FennoLio.Configurator.Services;
using FennoLio.Core.Configurators.Common.Enums;
using FennoLio.Core.Configurators.Common.Models;
using FennoLio.Core.Configurators.Factories;
using FennoLio.Core.Configurators.Filtering.Abstractions;
using FennoLio.Core.Configurators.Filtering.Services;
using FennoLio.UI.Configurators;

namespace BrivaVik.Tests.FennoLioUi;

public class ConfiguratorSelectorsTests
{
    public class WaConfig : ConfiguratorConfigurationBase
    {
        public string Group { get; set; }
        public string Size { get; set; }
        public string Colour { get; set; }
        public string Frame { get; set; }
    }

    private static ConfiguratorComboBoxData Combo(string name, bool isKey = false) =>
        new(new ConfiguratorPropertyDefinition
        {
            Name = name,
            Control = ConfiguratorControlFactory.CreateComboBoxControl(),
            IsKeyProperty = isKey
        }, null);

    /// <summary>
    /// Follows ConfiguratorContainer: load a key (clear, key filter, refresh), narrow with a
    /// drop-down, reset that filter, then show one configuration.
    /// </summary>
    [Fact]
    public void SelectorsFollowTheFiltersAsTheContainerAppliesAndResetsThem()
    {
        List<WaConfig> configs =
        [
            new() { Group = "Socket", Size = "2", Colour = "white" },
            new() { Group = "Socket", Size = "10", Colour = "white" },
            new() { Group = "Socket", Size = "2", Colour = "black" },
            new() { Group = "Switch", Size = "1", Colour = "white" },
        ];
        var group = Combo("Group", isKey: true);
        var size = Combo("Size");
        var colour = Combo("Colour");
        var frame = Combo("Frame");
        var check = new ConfiguratorCheckBoxData(new ConfiguratorPropertyDefinition
        {
            Name = "Frame",
            Control = ConfiguratorControlFactory.CreateCheckBoxControl()
        });
        var data = new ObservableCollection<IConfiguratorControlData> { group, size, colour, frame, check };
        string[] keys = ["Socket", "Switch"];
        IConfiguratorFilteringService<WaConfig> filtering = new ConfiguratorFilteringService<WaConfig>(configs);
        var changed = new List<string>();
        ((INotifyPropertyChanged)size).PropertyChanged += (_, e) => changed.Add(e.PropertyName!);

        filtering.Clear();
        filtering.AddFilter("Group", "Socket");
        ControlsDataUpdater.SetItemsSourceAndSelection(filtering.Filtered, data, keys);
        ControlsDataUpdater.UpdateIsEnabled(data);

        Assert.Equal(keys, group.ItemsSource);
        Assert.Equal("Socket", group.SelectedItem);
        Assert.Equal(["2", "10"], size.ItemsSource);
        Assert.Null(size.SelectedItem);
        Assert.Equal(["black", "white"], colour.ItemsSource);
        Assert.Empty(frame.ItemsSource);
        Assert.False(frame.IsEnabled);
        Assert.True(size.IsEnabled);
        Assert.Contains(nameof(size.ItemsSource), changed);

        filtering.AddFilter("Size", "10");
        ControlsDataUpdater.SetItemsSourceAndSelection(filtering.Filtered.ToList(), data, keys);
        Assert.Equal("10", size.SelectedItem);
        Assert.Equal(["white"], colour.ItemsSource);
        Assert.Equal("white", colour.SelectedItem);

        filtering.RemoveFilter("Size", withCascade: true);
        ControlsDataUpdater.SetItemsSourceAndSelection(filtering.Filtered, data, keys);
        Assert.Null(size.SelectedItem);
        Assert.Equal(2, size.ItemsSource.Count);

        ControlsDataUpdater.SetItemsSourceAndSelection(filtering.Filtered, data, keys, configs[2]);
        Assert.Equal("2", size.SelectedItem);
        Assert.Equal("black", colour.SelectedItem);
        Assert.Equal("Socket", group.SelectedItem);

        Assert.Same(size, ControlsDataUpdater.GetControlData(data, "size", ControlType.ComboBox));
        Assert.Same(check, ControlsDataUpdater.GetControlData(data, "Frame", ControlType.CheckBox));
        Assert.Null(ControlsDataUpdater.GetControlData(data, "Size", ControlType.NumberBox));
    }
}
