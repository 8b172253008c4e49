using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Autodesk.Revit.DB;
using FennoLio.Core.Configurators.Common.Abstractions;
using FennoLio.Core.Configurators.Filtering.Abstractions;
using FennoLio.Core.Configurators.Filtering.Services;
using FennoLio.Extensions;
using FennoLio.UI.Styles;
using BrivaVik.Common.Abstractions;
using BrivaVik.Common.ValueObjects;
using BrivaVik.Infrastructure;
using BrivaVik.Services;
using Nice3point.Revit.Toolkit;
using Nice3point.Revit.Toolkit.External.Handlers;

namespace BrivaVik.Views;

/// <summary>
/// Lists the overwrite candidates, one row per group of placed items: a group with one target item
/// has it chosen, among several the user chooses, and a group without any is shown as such.
/// Overwrite swaps the types in one transaction and prints what failed.
/// </summary>
public partial class OverwriteCandidatePickerView : Window
{
    /// <summary>
    /// Set by Initialize, which knows the configuration and item types.
    /// </summary>
    private Func<Task> _overwrite;

    public OverwriteCandidatePickerView()
    {
        InitializeComponent();
        ThemeResources.Apply(Resources);
    }

    public void Initialize<TConfiguration, TItem>(IList<OverwriteCandidateGroup<TConfiguration, TItem>> groups, WaCategory category)
        where TConfiguration : class, IConfiguratorConfiguration, IWaConfiguration, new()
        where TItem : class, IItem, new()
    {
        var overwriteService = Host.GetService<OverwriteService<TConfiguration, TItem>>();
        Title = $"{Application.Title} - Overwrite {category}";

        overwriteService.SplitCandidates(groups, out var withOneItem, out var withMultipleItems, out var withoutItems);
        var choices = new List<(OverwriteCandidateGroup<TConfiguration, TItem> Group, ComboBox? Picker)>();
        foreach (var group in withOneItem.Concat(withMultipleItems).Concat(withoutItems))
        {
            var picker = group.TargetItems?.Any() == true
                ? new ComboBox
                {
                    ItemsSource = group.TargetItems,
                    DisplayMemberPath = nameof(IItem.ItemCode),
                    SelectedIndex = group.TargetItems.Count() == 1 ? 0 : -1,
                    MinWidth = 180
                }
                : null;
            choices.Add((group, picker));
            AddRow(group.Image, $"{group.Item.ItemCode} ({group.Item.Function}), {group.Elements.Count} element(s)",
                picker ?? (UIElement)new TextBlock { Text = $"No item with this function in {group.TargetConfiguration.Code}" });
        }

        _overwrite = async () =>
        {
            if (Context.ActiveDocument is not Document document) return;

            // A group left without a target item is passed on too, so the report names its elements.
            var overwriteGroups = choices.Select(c => new OverwriteGroup<TConfiguration, TItem>(
                c.Group.TargetConfiguration, c.Picker?.SelectedItem as TItem, c.Group.Elements, GetFilters(c.Group.TargetConfiguration))).ToList();

            IList<(OverwriteGroup<TConfiguration, TItem> Group, string Error)> failed;
            using (var transaction = new Transaction(document, $"{Application.Title} - Overwrite {category}"))
            {
                transaction.Start();
                failed = await overwriteService.Overwrite(overwriteGroups);
                transaction.Commit();
            }

            overwriteService.PrintReport(failed.SelectMany(f => f.Group.Elements.Select(element => (element, f.Error))).ToList(),
                Context.UiApplication, "Overwrite");
        };
    }

    /// <summary>
    /// The filters that select the configuration, stored with the new type as the configurator's
    /// selection is when an item is placed.
    /// </summary>
    private static IReadOnlyList<IConfiguratorFilter> GetFilters<TConfiguration>(TConfiguration configuration)
        where TConfiguration : class, IConfiguratorConfiguration, new()
    {
        using var filteringService = new ConfiguratorFilteringService<TConfiguration>([configuration]);
        return filteringService.ConfigurationGetFilters(configuration);
    }

    private void AddRow(ImageSource image, string text, UIElement choice)
    {
        var row = new DockPanel { Margin = new Thickness(0, 0, 0, 8) };
        var picture = new Image { Source = image, Width = 48, Height = 48, Margin = new Thickness(0, 0, 8, 0) };
        DockPanel.SetDock(picture, Dock.Left);
        DockPanel.SetDock(choice, Dock.Right);
        row.Children.Add(picture);
        row.Children.Add(choice);
        row.Children.Add(new TextBlock { Text = text, VerticalAlignment = VerticalAlignment.Center, TextWrapping = TextWrapping.Wrap });
        CandidatesPanel.Children.Add(row);
    }

    private void OverwriteButton_Click(object sender, RoutedEventArgs e) => Host.GetService<ActionEventHandler>().RaiseSafe(async _ =>
    {
        await _overwrite();
        Close();
    });

    private void CancelButton_Click(object sender, RoutedEventArgs e)
    {
        Close();
    }
}
