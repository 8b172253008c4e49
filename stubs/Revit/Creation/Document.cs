// Stand-in for the Revit API (RevitAPI.dll): Autodesk.Revit.Creation.Document, the element factory of a document.
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;

namespace Autodesk.Revit.Creation;

/// <summary>Creates elements in its document.</summary>
public class Document
{
    private readonly DB.Document _document;

    internal Document(DB.Document document) => _document = document;

    /// <summary>Places the symbol at <paramref name="location"/> on <paramref name="level"/>.</summary>
    public FamilyInstance NewFamilyInstance(XYZ location, FamilySymbol symbol, Level level, StructuralType structuralType)
    {
        if (symbol.Document != _document)
            throw new Exceptions.ArgumentException("The symbol is not in this document.");
        return new FamilyInstance(symbol, location);
    }

    /// <summary>
    /// Places the symbol at <paramref name="location"/> on <paramref name="host"/>, turned so its X
    /// axis runs along <paramref name="referenceDirection"/>.
    /// </summary>
    public FamilyInstance NewFamilyInstance(XYZ location, FamilySymbol symbol, XYZ referenceDirection, Element host, StructuralType structuralType)
    {
        var instance = NewFamilyInstance(location, symbol, (Level)null, structuralType);
        instance.Host = host;
        var angle = XYZ.BasisX.AngleTo(referenceDirection);
        if (angle > 1e-9)
        {
            var axis = angle < Math.PI - 1e-9 ? XYZ.BasisX.CrossProduct(referenceDirection).Normalize() : XYZ.BasisZ;
            instance.ApplyTransform(Transform.CreateRotationAtPoint(axis, angle, location));
        }

        return instance;
    }
}
