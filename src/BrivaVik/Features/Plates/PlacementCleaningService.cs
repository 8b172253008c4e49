/*
 * Tracks temporary Revit elements (one reference family instance and any number of auto-placement
 * direct shapes) and deletes them in one named transaction. Callers register elements through
 * SetCurrentReferenceItem and AddAutoPlacementShape, then call RunCleanup, which deletes them and
 * returns any failure messages. The registry is held in static fields, so every instance with the
 * same TConfiguration shares it, while each closed generic type keeps its own.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using FennoLio.Core.Configurators.Common.Abstractions;
using BrivaVik.Common.Entites.Plate;

namespace BrivaVik.Features.Plates;

public class PlacementCleaningService<TConfiguration> where TConfiguration : class, IConfiguratorConfiguration, new()
{
    private readonly string _transactionName = string.Empty;

    /// <summary>
    /// The name only separates plate cleanups from the rest: any configuration type other than
    /// PlateConfiguration is labelled as wiring accessories.
    /// </summary>
    public PlacementCleaningService()
    {
        var isPlate = typeof(TConfiguration) == typeof(PlateConfiguration);
        var itemsType = isPlate ? "Plates" : "Wiring accessories";
        _transactionName = $"{Application.Title} - {itemsType} cleanup";
    }

    internal void SetCurrentReferenceItem(FamilyInstance item)
    {
        s_currentReferenceItem = item;
    }

    internal IEnumerable<string> RunCleanup(Document doc)
    {
        // With nothing registered, no transaction is opened and an empty sequence is returned.
        if (s_currentReferenceItem == null && s_autoPlacementShapes.Count == 0) return [];

        using Transaction transaction = new(doc, _transactionName);

        transaction.Start();

        string errorMessage = CleanCurrentReferenceItem(doc);

        IEnumerable<string> errorMessages = CleanupAutoPlacementShapes(doc)
            .Append(errorMessage)
            .Where(e => !string.IsNullOrEmpty(e));

        // Commits even when some deletions failed; those failures only come back as messages.
        transaction.Commit();

        return errorMessages;
    }

    private string CleanCurrentReferenceItem(Document doc)
    {
        if (s_currentReferenceItem == null) return string.Empty;

        try
        {
            doc?.Delete(s_currentReferenceItem.Id);
        }
        catch (Exception e)
        {
            return $"Failed to delete reference plate with Id {s_currentReferenceItem.Id}: {e.Message}";
        }

        // Cleared only after a successful delete, so a reference item that failed to delete stays
        // registered and is tried again on the next run.
        s_currentReferenceItem = null;
        return string.Empty;
    }

    #region AutoPlacement

    internal void AddAutoPlacementShape(DirectShape shape)
    {
        s_autoPlacementShapes.Add(shape);
    }

    private IEnumerable<string> CleanupAutoPlacementShapes(Document document)
    {
        if (s_autoPlacementShapes.Count == 0) return [];

        IList<string> errors = new List<string>();
        foreach (DirectShape s in s_autoPlacementShapes)
            try
            {
                document.Delete(s.Id);
            }
            catch (Exception e)
            {
                errors.Add($"Failed to delete placement face with Id {s.Id}: {e.Message}");
            }

        // Emptied even for shapes that failed to delete, so those are not tried again.
        s_autoPlacementShapes.Clear();

        return errors;
    }

    #endregion

    #region Global Placement

    private static FamilyInstance? s_currentReferenceItem;

    private static readonly IList<DirectShape> s_autoPlacementShapes = new List<DirectShape>();

    #endregion
}
