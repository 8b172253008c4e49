using Autodesk.Revit.DB;

namespace FennoLio.Extensions;

/// <summary>
/// Provides extension methods for <see cref="Reference"/> to work with Revit face geometry.
/// </summary>
public static class ReferenceExtensions
{
    /// <summary>
    /// Extension method to get the face from a face reference.
    /// </summary>
    /// <param name="faceReference">The face reference. Can be null.</param>
    /// <param name="doc">The Revit document containing the element.</param>
    /// <returns>The Face object if the reference points to a valid face; otherwise null.</returns>
    /// <remarks>
    /// This method handles face references that were obtained through PickObject with ObjectType.Face
    /// or through Face.Reference. It will return null if the reference is null or doesn't point to a valid face.
    /// </remarks>
    public static Face? GetFace(this Reference? faceReference, Document doc)
    {
        // A null reference returns null. The document is used only after this check.
        if (faceReference == null) return null;

        var element = doc.GetElement(faceReference);

        // A reference that resolves to an edge, a vertex or other non-face geometry returns null
        // rather than throwing.
        if (element.GetGeometryObjectFromReference(faceReference) is Face face)
            return face;

        return null;
    }

    /// <summary>
    /// Determines whether the specified <see cref="Autodesk.Revit.DB.Reference"/> instance is valid.
    /// </summary>
    /// <remarks>
    /// A reference is considered valid if it is not null and its underlying element ID is not  <see
    /// cref="Autodesk.Revit.DB.ElementId.InvalidElementId"/>.
    /// </remarks>
    /// <param name="reference">The <see cref="Autodesk.Revit.DB.Reference"/> instance to validate. Can be <see langword="null"/>.</param>
    /// <returns><see langword="true"/> if the reference is valid; otherwise, <see langword="false"/>.</returns>
    public static bool IsValid(this Reference reference)
    {
        // Extension methods are static calls, so a null reference reaches this check instead of
        // throwing at the call site.
        return reference != null && reference.ElementId != ElementId.InvalidElementId;
    }
}
