using System;
using System.Collections.Generic;
using System.Reflection;
using Autodesk.Revit.UI;
using RibbonPanel = Autodesk.Revit.UI.RibbonPanel;

namespace FennoLio.Extensions.Helpers;

/// <summary>
/// Builds the push buttons behind RibbonPanelExtensions. A label is a push button that is
/// disabled after creation, optionally with its text hidden.
/// </summary>
public static class RibbonHelper
{
    /// <summary>
    /// The button text, or the command type's name when there is no text. The same value is the
    /// button's name and its text.
    /// </summary>
    public static string GetButtonName(string? buttonText, Type commandType)
    {
        return string.IsNullOrWhiteSpace(buttonText) ? commandType.Name : buttonText!;
    }

    public static PushButton AddRibbonButton(RibbonPanel panel, string name, Type commandType, Type? availabilityType,
        bool isLabel, bool hideLabelText, string? tabName)
    {
        var definition = new RibbonButtonDefinition(name, commandType)
        {
            AvailabilityType = availabilityType,
            IsLabel = isLabel,
            HideLabelText = hideLabelText
        };

        var data = NewPushButtonData(definition, commandType.Assembly, availabilityType);
        var button = panel.AddItem(data) as PushButton
                     ?? throw new InvalidOperationException($"Failed to add the button '{name}' to the panel '{panel.Name}'.");

        ConvertToLabel(panel, new List<IRibbonButtonDefinition> { definition }, new List<PushButton> { button }, tabName);
        return button;
    }

    /// <summary>
    /// The command class is loaded from the given assembly. Tooltip, description and images are
    /// copied when the definition has them.
    /// </summary>
    public static PushButtonData CreatePushButtonData(IRibbonButtonDefinition definition, Assembly assembly, Type? availabilityType)
    {
        var data = NewPushButtonData(definition, assembly, availabilityType);

        if (definition.ToolTip is not null)
        {
            data.ToolTip = definition.ToolTip;
        }

        if (definition.LongDescription is not null)
        {
            data.LongDescription = definition.LongDescription;
        }

        SetImages(data, definition);
        return data;
    }

    /// <summary>
    /// Pairs definitions and buttons by position. Each button whose definition is a label is
    /// disabled, and its text is cleared when HideLabelText is set.
    /// </summary>
    public static void ConvertToLabel(RibbonPanel panel, IList<IRibbonButtonDefinition> definitions, IList<PushButton> buttons, string? tabName)
    {
        for (var i = 0; i < definitions.Count; i++)
        {
            if (!definitions[i].IsLabel)
            {
                continue;
            }

            buttons[i].Enabled = false;
            if (definitions[i].HideLabelText)
            {
                buttons[i].ItemText = string.Empty;
            }
        }
    }

    /// <summary>
    /// Labels in a stack are placed by tab, so a label definition needs a tab name and throws
    /// ArgumentException without one. Returns whether the definition is a label.
    /// </summary>
    public static bool IsTabNameRequired(IRibbonButtonDefinition definition, string tabName)
    {
        if (definition.IsLabel && string.IsNullOrWhiteSpace(tabName))
        {
            throw new ArgumentException($"The label '{definition.Text}' needs the name of its tab.", nameof(tabName));
        }

        return definition.IsLabel;
    }

    private static PushButtonData NewPushButtonData(IRibbonButtonDefinition definition, Assembly assembly, Type? availabilityType)
    {
        var commandType = definition.CommandType
                          ?? throw new ArgumentException($"The button '{definition.Text}' has no command type.", nameof(definition));
        var name = GetButtonName(definition.Text, commandType);
        var data = new PushButtonData(name, name, assembly.Location, commandType.FullName);

        if (availabilityType is not null)
        {
            data.AvailabilityClassName = availabilityType.FullName;
        }

        return data;
    }

    /// <summary>
    /// Kept apart because it is the only part that touches WPF image types.
    /// </summary>
    private static void SetImages(PushButtonData data, IRibbonButtonDefinition definition)
    {
        if (definition.SmallImage is not null)
        {
            data.Image = definition.SmallImage;
        }

        if (definition.LargeImage is not null)
        {
            data.LargeImage = definition.LargeImage;
        }
    }
}
