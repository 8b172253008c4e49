using System.Collections.Generic;
using Autodesk.Revit.UI;
using Autodesk.Windows;
using FennoLio.Constants;
using FennoLio.Core.Extensions;
using FennoLio.Extensions.Availability;
using FennoLio.Extensions.Commads;
using FennoLio.Extensions.Helpers;
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using RibbonPanel = Autodesk.Revit.UI.RibbonPanel;


namespace FennoLio.Extensions;

/// <summary>
/// Provides extension methods for the <see cref="RibbonPanel"/> class to facilitate the addition of
/// ribbon buttons and stacks with enhanced flexibility and label support.
/// </summary>
public static partial class RibbonPanelExtensions
{
    /// <summary>
    /// One ribbon instance is read when the class is first used and is shared by every tab lookup
    /// and tab creation in this class.
    /// </summary>
    private static readonly RibbonControl s_ribbon = ComponentManager.Ribbon;

    /// <summary>
    /// Adds a stack of up to three buttons or labels to the specified ribbon panel.
    /// </summary>
    /// <typeparam name="T">
    /// The type of ribbon item to be added. Must derive from <see cref="RibbonItem"/>.
    /// </typeparam>
    /// <param name="panel">The ribbon panel to add the stacked items to.</param>
    /// <param name="itemsData">The list of <see cref="RibbonItemData"/> representing the items to add.</param>
    /// <param name="tabName">The name of the tab where the panel resides.</param>
    /// <returns>A list of added ribbon items.</returns>
    /// <exception cref="ArgumentException">
    /// Thrown when the number of items is not between 1 and 3, or when invalid conversion occurs.
    /// </exception>
    public static List<T> AddStackedItems<T>(this RibbonPanel panel, IEnumerable<RibbonItemData> itemsData, string tabName) where T : RibbonItem
    {
        // The null check runs before Count() enumerates the sequence.
        itemsData.ThrowIfNull(nameof(itemsData));

        // More than three is rejected here. Zero falls through to the default arm of the switch
        // below and throws there.
        if (itemsData.Count() > 3)
            throw new ArgumentException("Items count can't be greater than 3 when adding stacked items to the panel.");

        // The items are copied to a list so they can be indexed for Revit's two- and three-item
        // AddStackedItems overloads.
        var itemDataList = new List<RibbonItemData>();
        itemDataList.AddRange(itemsData);

        // Results that are not of type T are dropped, so the list can be shorter than the input.
        // For example, stacking three items with T = PushButton returns only the push buttons.
        IList<T> ribbonItems = itemsData.Count() switch
        {
            1 => CreteForOne<T>(panel, tabName, itemDataList),
            2 => panel.AddStackedItems(itemDataList[0], itemDataList[1])
                .Select(c => c as T)
                .Where(c => c is not null).ToList(),
            3 => panel.AddStackedItems(itemDataList[0], itemDataList[1], itemDataList[2]).Select(c => c as T)
                .Where(c => c is not null).ToList(),
            _ => throw new ArgumentException("Items count must be 1, 2, or 3 when adding stacked items to the panel.")
        };

        // OfType also drops nulls that come back from the single-item path, so every entry is a
        // non-null T.
        return ribbonItems.OfType<T>().ToList();
    }

    /// <summary>
    /// Retrieves the <see cref="Autodesk.Windows.RibbonPanel"/> associated with the given Revit <see cref="RibbonPanel"/>
    /// under the specified tab. Optionally creates the tab if it doesn't exist.
    /// </summary>
    /// <param name="panel">The Revit ribbon panel.</param>
    /// <param name="tabName">The name of the tab containing the panel.</param>
    /// <param name="createTabIfNotExists">Specifies whether to create the tab if it doesn't exist.</param>
    /// <returns>The corresponding <see cref="Autodesk.Windows.RibbonPanel"/> if found.</returns>
    /// <exception cref="ArgumentNullException">Thrown when the tab doesn't exist and <paramref name="createTabIfNotExists"/> is <c>false</c>.</exception>
    /// <exception cref="InvalidOperationException">Thrown when the panel doesn't exist in the specified tab.</exception>
    public static Autodesk.Windows.RibbonPanel GetAdWinRibbonPanel(this RibbonPanel panel, string tabName, bool createTabIfNotExists = true)
    {
        // The tab is looked up in the AdWindows ribbon by exact, case-sensitive name.
        var tab = TryGetAdWinRibbonTab(tabName);
        if (tab is null)
        {
            if (createTabIfNotExists)
            {
                // A tab created here starts with no panels. The lookup below then finds nothing
                // and throws InvalidOperationException.
                tab = new Autodesk.Windows.RibbonTab { Name = tabName };
                s_ribbon.Tabs.Add(tab);
            }
            else
            {
                // A missing tab raises ArgumentNullException, while a missing panel raises
                // InvalidOperationException. Callers must catch both.
                throw new ArgumentNullException(nameof(tabName), $"Tab '{tabName}' does not exist.");
            }
        }

        // Panels are matched on Source.Name against the Revit panel name. If names repeat, the
        // first match wins.
        var ribbonPanel = tab.Panels.FirstOrDefault(p => p.Source.Name == panel.Name);
        return ribbonPanel ?? throw new InvalidOperationException($"Panel '{panel.Name}' does not exist in tab '{tabName}'.");
    }

    /// <summary>
    /// Attempts to retrieve the <see cref="Autodesk.Windows.RibbonPanel"/> associated with the given Revit <see cref="RibbonPanel"/>
    /// under the specified tab. Optionally creates the tab if it doesn't exist.
    /// </summary>
    /// <param name="panel">The Revit ribbon panel.</param>
    /// <param name="tabName">The name of the tab containing the panel.</param>
    /// <param name="createTabIfNotExists">Specifies whether to create the tab if it doesn't exist.</param>
    /// <returns>The corresponding <see cref="Autodesk.Windows.RibbonPanel"/> if found; otherwise, <c>null</c>.</returns>
    public static Autodesk.Windows.RibbonPanel? TryGetAdWinRibbonPanel(this RibbonPanel panel, string tabName, bool createTabIfNotExists = true)
    {
        var tab = TryGetAdWinRibbonTab(tabName);
        // A tab created here has no panels, so this call returns null even though the new empty
        // tab stays on the ribbon.
        if (tab is null && createTabIfNotExists)
        {
            tab = new Autodesk.Windows.RibbonTab { Name = tabName };
            s_ribbon.Tabs.Add(tab);
        }

        // Returns null when the tab is missing and creation is off, or when no panel name matches.
        return tab?.Panels.FirstOrDefault(p => p.Source.Name == panel.Name);
    }

    /// <summary>
    /// String equality is ordinal and case-sensitive. If several tabs share a name, the first one
    /// is returned.
    /// </summary>
    private static Autodesk.Windows.RibbonTab? TryGetAdWinRibbonTab(string tabName)
    {
        return s_ribbon.Tabs.FirstOrDefault(t => t.Name == tabName);
    }

    /// <summary>
    /// Adds a label to the specified ribbon panel.
    /// </summary>
    /// <param name="panel">The ribbon panel to add the label to.</param>
    /// <param name="label">The text of the label.</param>
    /// <param name="hideLabelText">If <c>true</c>, hides the label text.</param>
    /// <returns>The created <see cref="PushButton"/> representing the label.</returns>
    public static PushButton AddLabel(this RibbonPanel panel, string label, bool hideLabelText = false)
    {
        // As in AddLabelsStack, the label is backed by LabelCommand and always available. No tab
        // name is given.
        return panel.AddRibbonButton<LabelCommand, AvailableAlways>(label, true, hideLabelText);
    }

    /// <summary>
    /// Adds a stack of labels to the specified tab and panel.
    /// </summary>
    /// <param name="panel">The ribbon panel to add the labels to.</param>
    /// <param name="tabName">The name of the tab containing the panel.</param>
    /// <param name="labels">An enumerable of labels and their visibility settings.</param>
    /// <returns>A list of created labels as <see cref="PushButton"/>.</returns>
    public static IList<PushButton> AddLabelsStack(this RibbonPanel panel, string tabName, IEnumerable<(string label, bool hideText)> labels)
    {
        // Every label is backed by LabelCommand and marked IsLabel, so it is converted after
        // creation.
        var definitions = labels.Select(label => new RibbonButtonDefinition(label.label, typeof(LabelCommand))
        {
            IsLabel = true,
            HideLabelText = label.hideText
        }).Cast<IRibbonButtonDefinition>().ToList();

        // Labels are created as a stack, so one to three entries are allowed. Zero or more than
        // three throws ArgumentException.
        var buttons = panel.AddRibbonButtonsStack<AvailableAlways>(definitions, tabName);
        RibbonHelper.ConvertToLabel(panel, definitions, buttons, tabName);

        return buttons;
    }

    /// <summary>
    /// Adds a ribbon button associated with the specified command class to the panel.
    /// </summary>
    /// <typeparam name="TCommand">The type of the command to associate with the button.</typeparam>
    /// <typeparam name="TCommandAvailability">
    /// The type of <see cref="IExternalCommandAvailability"/> determining button availability.
    /// </typeparam>
    /// <param name="panel">The ribbon panel to add the button to.</param>
    /// <param name="buttonText">The text displayed on the button. Defaults to the command name.</param>
    /// <param name="isLabel">Indicates whether the button should be treated as a label.</param>
    /// <param name="hideLabelText">Determines if the label text should be hidden.</param>
    /// <param name="tabName">The tab name where the panel resides.</param>
    /// <returns>The created <see cref="PushButton"/>.</returns>
    public static PushButton AddRibbonButton<TCommand, TCommandAvailability>(this RibbonPanel panel, string? buttonText = null, bool isLabel = false, bool hideLabelText = false, string? tabName = null)
        where TCommandAvailability : IExternalCommandAvailability
    {
        // The name is built from buttonText and TCommand. With no text, the command type supplies
        // it.
        var pushButtonName = RibbonHelper.GetButtonName(buttonText, typeof(TCommand));
        return RibbonHelper.AddRibbonButton(panel, pushButtonName, typeof(TCommand), typeof(TCommandAvailability), isLabel, hideLabelText, tabName);
    }

    /// <inheritdoc cref="AddRibbonButton{TCommand,TCommandAvailability}"/>
    public static PushButton AddRibbonButton<TCommand>(this RibbonPanel panel, string? buttonText = null, bool isLabel = false, bool hideLabelText = false, string? tabName = null)
    {
        var pushButtonName = RibbonHelper.GetButtonName(buttonText, typeof(TCommand));
        // A null availability type is passed because this overload sets none.
        return RibbonHelper.AddRibbonButton(panel, pushButtonName, typeof(TCommand), null, isLabel, hideLabelText, tabName);
    }

    /// <summary>
    /// Adds a stack of buttons to the panel based on the provided definitions and a shared availability class.
    /// </summary>
    /// <typeparam name="TCommandAvailability">
    /// The type of <see cref="IExternalCommandAvailability"/> determining button availability.
    /// </typeparam>
    /// <param name="panel">The ribbon panel to add the buttons to.</param>
    /// <param name="buttonsDefinitions">The collection of button definitions to add.</param>
    /// <param name="tabName">The name of the tab where the panel resides.</param>
    /// <returns>A list of created buttons as <see cref="PushButton"/>.</returns>
    public static IList<PushButton> AddRibbonButtonsStack<TCommandAvailability>(this RibbonPanel panel, IEnumerable<IRibbonButtonDefinition> buttonsDefinitions, string tabName)
        where TCommandAvailability : IExternalCommandAvailability
    {
        // Every button in the stack shares TCommandAvailability, and its assembly is used to
        // create each button's data.
        var availabilityAssembly = typeof(TCommandAvailability).Assembly;
        var buttonDefinitionsList = buttonsDefinitions.ToList();

        var pushButtonData = buttonDefinitionsList
            .Select(def => RibbonHelper.CreatePushButtonData(def, availabilityAssembly, typeof(TCommandAvailability))).ToList();

        // Accepts one to three definitions. Any other count throws before a button is added.
        var buttons = panel.AddStackedItems<PushButton>(pushButtonData, tabName);
        RibbonHelper.ConvertToLabel(panel, buttonDefinitionsList, buttons, tabName);

        return buttons;
    }

    /// <inheritdoc cref="AddRibbonButtonsStack{TCommandAvailability}"/>
    public static IList<PushButton> AddRibbonButtonsStack(this RibbonPanel panel, IEnumerable<IRibbonButtonDefinition> buttonsDefinitions, string tabName)
    {
        // Each definition is checked against tabName before any push button data is built.
        buttonsDefinitions.ToList().ForEach(def => RibbonHelper.IsTabNameRequired(def, tabName));

        // The first definition's command assembly is used for every button, even when the
        // availability types differ. First() throws on an empty sequence before the stack size is
        // checked.
        var availabilityAssembly = buttonsDefinitions.First().CommandType.Assembly ?? throw new InvalidOperationException($"Command type assembly cannot be null.");
        var buttonDefinitionsList = buttonsDefinitions.ToList();

        var pushButtonData = buttonDefinitionsList
            .Select(def => RibbonHelper.CreatePushButtonData(def, availabilityAssembly, def.AvailabilityType)).ToList();

        var buttons = panel.AddStackedItems<PushButton>(pushButtonData, tabName);
        RibbonHelper.ConvertToLabel(panel, buttonDefinitionsList, buttons, tabName);

        return buttons;
    }
}
