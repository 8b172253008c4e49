using Autodesk.Revit.DB;
using FennoLio.Abstractions;

namespace FennoLio.Extensions;

public static partial class DocumentExtensions
{
    /// <summary>
    /// True only when the document already holds every definition, each matched by GUID through
    /// ContainsParameterDefinition.
    /// </summary>
    public static bool ContainsParameterDefinitions(this Document doc, IEnumerable<IDefinitionConfig> definitionConfigs)
    {
        if (definitionConfigs == null)
        {
            throw new ArgumentNullException(nameof(definitionConfigs));
        }

        return definitionConfigs.All(config => doc.ContainsParameterDefinition(config));
    }
}
