/*
 * Turns IDefinitionConfig descriptions into external parameter definitions in a shared parameter
 * group. A name that already exists returns the stored definition; otherwise a new one is built
 * from the config's type, optional GUID and visibility flags. The batch method runs each config
 * through the single-item method.
 */
using Autodesk.Revit.DB;
using FennoLio.Abstractions;
using Nice3point.Revit.Extensions;

namespace FennoLio.Extensions;

public static class DefinitionGroupExtensions
{
    public static ExternalDefinition CreateOrGetExternalDefinition(
        this DefinitionGroup definitionGroup, IDefinitionConfig config)
    {
        if (definitionGroup == null)
        {
            throw new ArgumentNullException(nameof(definitionGroup));
        }

        if (config == null)
        {
            throw new ArgumentNullException(nameof(config));
        }

        if (string.IsNullOrWhiteSpace(config.Name))
        {
            throw new ArgumentException("Value cannot be null or whitespace.", nameof(config.Name));
        }

        // A match by name is returned as it is. The config's GUID, type and flags are neither
        // applied to it nor compared with it.
        if (definitionGroup.Definitions[config.Name] is ExternalDefinition existingDefinition)
        {
            return existingDefinition;
        }

        var options = new ExternalDefinitionCreationOptions(config.Name, config.ParameterType);

        // Without a GUID string Revit picks the GUID. A non-blank string that is not a valid GUID
        // makes the Guid constructor throw a FormatException.
        if (!config.Guid.IsNullOrWhiteSpace())
        {
            options.GUID = new Guid(config.Guid!);
        }

        options.HideWhenNoValue = config.HideWhenNoValue;
        options.UserModifiable  = config.UserModifable;
        options.Visible         = config.Visible;

        return definitionGroup.Definitions.Create(options) as ExternalDefinition
               ?? throw new InvalidOperationException("Failed to create ExternalDefinition.");
    }

    public static List<ExternalDefinition> CreateOrGetExternalDefinitions(
        this DefinitionGroup definitionGroup, IEnumerable<IDefinitionConfig> configs)
    {
        if (definitionGroup == null)
        {
            throw new ArgumentNullException(nameof(definitionGroup));
        }

        if (configs == null)
        {
            throw new ArgumentNullException(nameof(configs));
        }

        // ToList forces every config through at once. If one config throws, the exception
        // propagates, and the definitions handled before it have already been created or fetched.
        return configs.Select(config => definitionGroup.CreateOrGetExternalDefinition(config)).ToList();
    }

    public static bool ContainDefinition(this DefinitionGroup definitionGroup, string definitionName)
    {
        if (definitionGroup == null)
        {
            throw new ArgumentNullException(nameof(definitionGroup));
        }

        if (string.IsNullOrWhiteSpace(definitionName))
        {
            throw new ArgumentException("Value cannot be null or whitespace.", nameof(definitionName));
        }

        return definitionGroup.Definitions[definitionName] != null;
    }
}
