/*
 * Runs debugging actions against the current Revit selection. SafeExecute opens one manual
 * transaction and passes the first selected element to TestDuplicate, which copies that element's
 * type under a lower-cased name. The other helpers draw connector direction lines, report the
 * distance between two elements, colour the selection with a solid fill, build a
 * configuration-based symbol name and decode image bytes for GDI+ or WPF. Each helper reads the
 * selection or document itself, so no state is shared between them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;
using FennoLio.Core.Common.Abstractions;
using FennoLio.Core.Common.ValueObjects;
using FennoLio.Core.Configurators.Common.Abstractions;
using FennoLio.Extensions;
using FennoLio.Utils;
using BrivaVik.Common.Entites.WA;
using BrivaVik.Infrastructure;using JetBrains.Annotations;
using Nice3point.Revit.Extensions;
using Color = Autodesk.Revit.DB.Color;

namespace BrivaVik.Commands.Debug;

/// <summary>
/// Manual mode means Revit opens no transaction for the command, so SafeExecute and
/// OverrideGraphicsForSelection start and commit their own before changing the model.
/// </summary>
[Transaction(TransactionMode.Manual)]
public class DebugCommand : SafeExternalCommand
{
    public override void SafeExecute()
    {
        var milimeter = 1.0.FromMillimeters();
        var taskMessageService = Host.GetService<ITaskMessageService>();
        // At least one element must be selected, because selection[0] is read below and indexing
        // an empty collection throws.
        var selection = UiDocument.GetSelectedElements();
        // Duplicating a type changes the document and must run between Start and Commit; disposing
        // a started Revit transaction that was never committed rolls it back.
        using var transaction = new Transaction(Document, nameof(DebugCommand));
        transaction.Start();
        TestDuplicate(selection[0],true);
        transaction.Commit();
    }

    /// <summary>
    /// Each selected family instance yields its first end connector, and a line along that
    /// connector's Z axis is drawn from its origin and coloured red in the active view. Instances
    /// with no such connector produce null from FirstOrDefault, and OfType&lt;Connector&gt; drops
    /// them.
    /// </summary>
    private void DebugConnectors(IList<Element> selection)
    {
        selection.OfType<FamilyInstance>()
            .Select(fi => fi.CollectConnectors(ConnectorFilter.All, ConnectorType.End).FirstOrDefault())
            .OfType<Connector>()
            .ToList()
            .ForEach(c =>
            {
                c.CoordinateSystem.BasisZ
                    .ToCurve(c.Origin)
                    .Visualize(Document)
                    .OverrideColor(ActiveView, new Color(255, 0, 0));
            });
    }

    /// <summary>
    /// Returns without change when the element's type cannot be found or is not an ElementType.
    /// Otherwise the type is duplicated under its own name in lower case, e.g. "Outlet A" becomes
    /// "outlet a". An exception from Duplicate, such as a clash with an existing type name, is
    /// caught and discarded, so the caller still commits.
    /// </summary>
    private void TestDuplicate(Element element, bool useLowerCase = false)
    {
        var elementTypeId = element.GetTypeId();
        var elementType = element.Document.GetElement(elementTypeId);
        var originalName = elementType?.Name;
        if (elementType is not ElementType t)
            return;
        try
        {
            t.Duplicate(originalName.ToLower());
        }
        catch (Exception _)
        {
        }
    }

    /// <summary>
    /// Needs at least two selected elements that have location points. The straight-line distance
    /// is measured in Revit's internal units and converted to millimetres for the message.
    /// </summary>
    private void DebugDistanceBetweenItems()
    {
        var selection = UiDocument.GetSelectedElements();
        var point1 = selection[0].GetLocationPoint();
        var point2 = selection[1].GetLocationPoint();
        var distanceInMm = point1.DistanceTo(point2).ToMillimeters();
        Host.GetService<ITaskMessageService>()
            .Information($"Distance between selected elements: {distanceInMm} mm");
    }

    /// <summary>
    /// Returns false and changes nothing when the selection is empty. Otherwise every selected
    /// element gets the same override in the active view, inside this method's own transaction. The
    /// solid fill pattern is set as both foreground and background so the picked colour covers the
    /// whole surface.
    /// </summary>
    private bool OverrideGraphicsForSelection()
    {
        var selection = UiDocument.GetSelectedElements();

        if (selection.Count == 0)
            return false;

        var patternElement = Document.GetSolidFillPattern();
        var graphicSettings = new OverrideGraphicSettings();
        graphicSettings.SetSurfaceForegroundPatternId(patternElement.Id);
        graphicSettings.SetSurfaceBackgroundPatternId(patternElement.Id);
        // One colour is picked per call, so the whole selection shares it.
        var randomColor = GetRandomColor();
        graphicSettings.SetSurfaceForegroundPatternColor(randomColor);
        graphicSettings.SetSurfaceBackgroundPatternColor(randomColor);
        using var transaction = new Transaction(Document, nameof(DebugCommand));
        transaction.Start();
        foreach (var element in selection)
        {
            Document.ActiveView.SetElementOverrides(element.Id, graphicSettings);
        }

        transaction.Commit();
        return true;
    }

    /// <summary>
    /// Picks one of ten fixed colours: Next(colors.Length) returns 0 to 9, so every index is valid.
    /// </summary>
    private static Color GetRandomColor()
    {
        var colors = new[]
        {
            new Color(255, 0, 0), // Red
            new Color(0, 255, 0), // Green
            new Color(0, 0, 255), // Blue
            new Color(255, 255, 0), // Yellow
            new Color(255, 165, 0), // Orange
            new Color(128, 0, 128), // Purple
            new Color(0, 255, 255), // Cyan
            new Color(255, 0, 255), // Magenta
            new Color(165, 42, 42), // Brown
            new Color(0, 128, 0) // DarkGreen
        };

        var random = new Random();
        return colors[random.Next(colors.Length)];
    }

    /// <summary>
    /// Throws when the configuration is not a WaConfiguration. Otherwise eight values are joined
    /// with underscores, the last being the function name with ':' replaced by '-', e.g.
    /// "Socket:Double" ends the name as "Socket-Double".
    /// </summary>
    private string CreateWaItemSymbolName(Function function, IConfiguratorConfiguration configuration)
    {
        if (configuration is not WaConfiguration waConfiguration)
            throw new InvalidOperationException("Configuration is not WaConfiguration");

        var functionName = function.Name.Replace(':', '-') ?? "";
        return
            $"{waConfiguration.Country}_{waConfiguration.Category}_{waConfiguration.Range}_{waConfiguration.MountingMode}_{waConfiguration.Material}_{waConfiguration.Colour}_{waConfiguration.RalNumber}_{functionName}";
    }

    /// <summary>
    /// The blob must be an image format GDI+ can decode, or the Bitmap constructor throws
    /// ArgumentException. The stream stays open, as GDI+ reads it for the bitmap's lifetime.
    /// </summary>
    private Bitmap BlobToBitmap(byte[] blob)
    {
        var ms = new MemoryStream(blob);
        return new Bitmap(ms);
    }

    /// <summary>
    /// An empty array returns null, and a null array throws when Length is read. StreamSource has
    /// to be set between BeginInit and EndInit for the BitmapImage to load from it.
    /// </summary>
    public static ImageSource? ByteToImage(byte[] imageData)
    {
        if (imageData.Length == 0)
        {
            return null;
        }

        var biImg = new BitmapImage();
        var ms = new MemoryStream(imageData);
        biImg.BeginInit();
        biImg.StreamSource = ms;
        biImg.EndInit();

        return biImg;
    }
}
