using System.Collections.Generic;
using Autodesk.Revit.UI;
using RibbonPanel = Autodesk.Revit.UI.RibbonPanel;

namespace FennoLio.Extensions;

public static partial class RibbonPanelExtensions
{
    /// <summary>
    /// Revit stacks only two or three items, so a single item is added to the panel on its own.
    /// The entry is null when the added item is not a T.
    /// </summary>
    private static IList<T> CreteForOne<T>(RibbonPanel panel, string tabName, List<RibbonItemData> items) where T : RibbonItem
    {
        return new List<T> { panel.AddItem(items[0]) as T };
    }
}
