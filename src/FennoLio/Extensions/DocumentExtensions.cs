/*
 * Document-level helpers for shared parameters, geometry and view graphics. TryAddSharedParameters
 * drives the main flow. It opens a shared parameter file, finds or creates a group and definition
 * for each parameter missing from the document, and adds that definition either through the family
 * manager or as a project binding. It then points the application back at the previous shared
 * parameter file. Other helpers build category bindings, create DirectShapes, find levels, fill
 * patterns and cable tray types, rename clashing families, and clear element overrides in a view.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Electrical;
using FennoLio.Abstractions;
using FennoLio.Core.Common.ValueObjects;
using FennoLio.Core.Extensions;
using Nice3point.Revit.Extensions;
using ElementType = Autodesk.Revit.DB.ElementType;
using View = Autodesk.Revit.DB.View;

namespace FennoLio.Extensions;

public static partial class DocumentExtensions
{
    #region Public Methods

    public static Binding CreateBinding(this Document doc, IEnumerable<BuiltInCategory> categories,
        BindingKind bindingKind)
    {
        doc.ThrowIfNull();
        categories.ThrowIfNull();

        var categorySet = new CategorySet();
        // Each built-in category is resolved against this document before insertion, so the
        // binding covers the categories as this document defines them.
        categories.ToList().ForEach(c => categorySet.Insert(Category.GetCategory(doc, c)));

        return bindingKind switch
        {
            BindingKind.Instance => new InstanceBinding(categorySet),
            BindingKind.Type => new TypeBinding(categorySet),
            _ => throw new ArgumentOutOfRangeException(nameof(bindingKind), bindingKind, null)
        };
    }

    public static bool ContainsParameterDefinition(this Document doc, IDefinitionConfig definitionConfig)
    {
        if (doc == null)
        {
            throw new ArgumentNullException(nameof(doc));
        }

        if (definitionConfig == null)
        {
            throw new ArgumentNullException(nameof(definitionConfig));
        }

        var parameters = new FilteredElementCollector(doc)
            .WhereElementIsNotElementType()
            .OfClass(typeof(SharedParameterElement))
            .Cast<SharedParameterElement>()
            .ToList();

        if (!parameters.Any())
        {
            return false;
        }

        // A shared parameter is matched by GUID only. Guid.ToString gives the hyphenated form, and
        // the comparison ignores case, so a config GUID written in another format, such as with
        // braces, does not match. A null config GUID never matches.
        return parameters
                .FirstOrDefault(p =>
                    p.GuidValue.ToString().Equals(definitionConfig.Guid, StringComparison.OrdinalIgnoreCase)) !=
               null;
    }

    public static DirectShape CreateDirectShape(this Document doc, List<GeometryObject> geometryObjects,
        BuiltInCategory builtInCategory = BuiltInCategory.OST_GenericModel)
    {
        doc.ThrowIfNull();
        geometryObjects.ThrowIfNullOrEmpty();

        var ds = DirectShape.CreateElement(doc, new ElementId(builtInCategory));
        ds.SetShape(geometryObjects);

        return ds;
    }

    public static Level GetLevelClosestToZero(this Document doc)
    {
        doc.ThrowIfNull();

        // Levels are ranked by absolute elevation, so with elevations -3, 0.5 and 4 the 0.5 level
        // wins. First throws when the document has no levels.
        return new FilteredElementCollector(doc)
            .OfCategory(BuiltInCategory.OST_Levels)
            .WhereElementIsNotElementType()
            .ToElements()
            .Cast<Level>()
            .OrderBy(l => Math.Abs(l.Elevation))
            .First();
    }

    public static (string oldName, string newName)? HandleDuplicateFamilyNames(this Document doc, string familyName,
        int maxRetires = 10)
    {
        doc.ThrowIfNull();

        var families = new FilteredElementCollector(doc)
            .OfClass(typeof(FamilySymbol))
            .ToElements()
            .Cast<FamilySymbol>();

        // Matching is case-insensitive and runs over family symbols. Because a family with several
        // types appears several times, the first symbol found selects the family to rename.
        var family = families.FirstOrDefault(f => f.FamilyName.Equals(familyName, StringComparison.OrdinalIgnoreCase));

        if (family is null)
        {
            return null;
        }

        var newFamilyName = familyName;
        var counter       = 1;
        var retry         = 0;

        // Suffixes are tried in order. If "Door" and "Door 1" exist, the loop tests "Door", then
        // "Door 1", and stops at "Door 2", giving ("Door", "Door 2"). The old name returned is the
        // argument exactly as passed.
        while (families.Select(f => f.FamilyName).Contains(newFamilyName, StringComparer.OrdinalIgnoreCase) &&
               retry < maxRetires)
        {
            newFamilyName = $"{familyName} {counter}";
            counter++;
            retry++;
        }

        // The result is null only when every retry was used and the last candidate is still taken.
        // With the default of 10, the names up to "name 10" are tried.
        if (retry == maxRetires && families.Select(f => f.FamilyName)
                .Contains(newFamilyName, StringComparer.OrdinalIgnoreCase))
        {
            return null;
        }

        if ((family.Family.Name = newFamilyName) != newFamilyName)
        {
            return null;
        }

        return (familyName, newFamilyName);
    }

    public static IList<CableTrayType> GetCableTrayTypesWithFittings(this Document doc)
    {
        doc.ThrowIfNull();

        // Only element types that are cable tray types marked as using fittings are kept. The
        // query is materialized into a list before it is returned.
        var types = new FilteredElementCollector(doc)
                        .OfClass(typeof(CableTrayType))
                        .WhereElementIsElementType()
                        .Select(t => t as CableTrayType)
                        .Where(t => t != null && t.IsWithFitting);

        if (types is not null)
        {
            return types.ToList();
        }

        return new List<CableTrayType>();
    }

    public static FillPatternElement GetSolidFillPattern(this Document doc)
    {
        var collector = new FilteredElementCollector(doc);

        return collector
            .OfClass(typeof(FillPatternElement))
            .Cast<FillPatternElement>()
            .First(a => a.GetFillPattern().IsSolidFill);
    }

    public static void ResetGraphicOverridesCategory(this Document doc, BuiltInCategory category, View view)
    {
        // A freshly constructed OverrideGraphicSettings carries no overrides. Applying it to each
        // instance of the category removes that element's overrides in the given view, while
        // category-level overrides are left alone.
        var overrideSettings = new OverrideGraphicSettings();

        var collector = new FilteredElementCollector(doc)
            .WhereElementIsNotElementType()
            .OfCategory(category);

        foreach (var id in collector.ToElementIds())
        {
            view.SetElementOverrides(id, overrideSettings);
        }
    }

    public static void TryAddSharedParameters(this Document doc, string sharedParametersFilePath,
        IEnumerable<IParameterDefinition> parameterDefinitions, bool restoreOldFile = true)
    {
        doc.ThrowIfNull();

        if (parameterDefinitions == null || !parameterDefinitions.Any())
        {
            return;
        }

        // When the combined check reports true, nothing is opened or added. Otherwise each
        // parameter is still checked on its own below, so ones already in the document are
        // skipped.
        var alreadyExists =
            doc.ContainsParameterDefinitions(parameterDefinitions.Select(p => p.ToConfig()));

        if (alreadyExists)
        {
            return;
        }

        // oldPath receives the previous shared parameter file path, which the finally block uses
        // to point the application back at it.
        var definitionFile = doc.Application.CreateOrGetSharedParametersFile(sharedParametersFilePath,
            out var oldPath);

        try
        {
            foreach (var parameter in parameterDefinitions)
            {
                var config = parameter.ToConfig();
                // Presence is judged by GUID through ContainsParameterDefinition, so a parameter
                // without a GUID in its config is never treated as present.
                var alreadyContains = doc.ContainsParameterDefinition(config);

                if (alreadyContains)
                {
                    continue;
                }

                var group = definitionFile.CreateOrGetGroup(parameter.GroupName);

                var definition = group.CreateOrGetExternalDefinition(config) ??
                                 throw new InvalidOperationException("Failed to create or get parameter definition.");

                // Family documents get the parameter through the family manager. Project documents
                // get it through a category binding built from the parameter's categories and
                // binding kind.
                if (doc.IsFamilyDocument)
                {
                    AddParameterToFamily(doc, definition, parameter);
                }
                else
                {
                    AddParameterToProject(doc, definition, parameter, restoreOldFile, oldPath);
                }
            }
        }
        finally
        {
            // Restored once, after every parameter is added or when one fails, so the whole loop
            // works on the file opened above.
            if (restoreOldFile && !oldPath.IsNullOrWhiteSpace())
            {
                doc.Application.SharedParametersFilename = oldPath;
            }
        }
    }

    #endregion

    #region Private Methods

    private static void AddParameterToProject(Document doc, ExternalDefinition definition, IParameterDefinition parameter,
        bool restoreOldFile, string oldPath)
    {
        // TryAddToDocument receives the categories, binding kind and parameter group from the
        // parameter. The restoreOldFile and oldPath arguments are not passed on.
        definition.TryAddToDocument(doc, parameter.Categories, parameter.BindingKind, parameter.ParameterGroup);
    }

    private static void AddParameterToFamily(Document doc, ExternalDefinition definition, IParameterDefinition parameter)
    {
        if (doc.FamilyManager is not { } familyManager)
        {
            throw new InvalidOperationException("Family manager is null.");
        }

        // BindingKind.Instance adds an instance parameter; any other kind adds a type parameter.
        familyManager.AddParameter(definition, parameter.ParameterGroup,
            parameter.BindingKind == BindingKind.Instance);
    }

    #endregion
}
