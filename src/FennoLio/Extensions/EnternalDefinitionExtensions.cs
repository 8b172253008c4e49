using Autodesk.Revit.DB;
using FennoLio.Core.Common.ValueObjects;
using FennoLio.Core.Extensions;


namespace FennoLio.Extensions;

/// <summary>
/// Provides extension methods for the <see cref="ExternalDefinition"/> class to facilitate adding parameters to Revit documents.
/// </summary>
public static class EnternalDefinitionExtensions
{
    /// <summary>
    /// Attempts to add an external definition to a Revit document's parameter bindings for specified categories.
    /// </summary>
    /// <param name="definition">The external definition representing the parameter to add.</param>
    /// <param name="doc">The Revit document to which the parameter binding will be added.</param>
    /// <param name="categories">The collection of built-in categories to bind the parameter to.</param>
    /// <param name="bindingKind">Specifies whether the parameter is an instance parameter (per element) or a type parameter (shared across all instances of a type). Defaults to instance.</param>
    /// <param name="parameterGroup">The parameter group where the parameter should be placed. Defaults to invalid (not specified).</param>
    /// <exception cref="ArgumentNullException">Thrown when any required parameter is null.</exception>
    /// <remarks>
    /// This method creates a binding between the specified parameter definition and the provided categories,
    /// then inserts the parameter binding into the document.
    /// </remarks>
    public static void TryAddToDocument(this ExternalDefinition definition, Document doc, IEnumerable<BuiltInCategory> categories, BindingKind bindingKind = BindingKind.Instance, BuiltInParameterGroup parameterGroup = BuiltInParameterGroup.INVALID)
    {
        // All three arguments are checked before anything is created, so a null argument throws
        // before the document is touched.
        definition.ThrowIfNull();
        doc.ThrowIfNull();
        categories.ThrowIfNull();

        // The binding kind decides whether the parameter lives on each element or on its type. It
        // covers exactly the categories passed in.
        var binding = doc.CreateBinding(categories, bindingKind);
        // ParameterBindings.Insert returns false and keeps the existing binding when the
        // definition is already bound. The result is discarded, so calling this again for a bound
        // definition leaves its categories as they were. Insert needs an open transaction on the
        // document.
        doc.ParameterBindings.Insert(definition, binding, parameterGroup);
    }

    /// <summary>
    /// Adds multiple external definitions to a Revit document's parameter bindings for specified categories.
    /// </summary>
    /// <param name="definitions">A collection of external definitions representing the parameters to add.</param>
    /// <param name="doc">The Revit document to which the parameter bindings will be added.</param>
    /// <param name="categories">The collection of built-in categories to bind the parameters to.</param>
    /// <param name="bindingKind">Specifies whether the parameters are instance parameters (per element) or type parameters (shared across all instances of a type). Defaults to instance.</param>
    /// <param name="parameterGroup">The parameter group where the parameters should be placed. Defaults to invalid (not specified).</param>
    /// <exception cref="ArgumentNullException">Thrown when any required parameter is null.</exception>
    /// <remarks>
    /// This method iterates through the collection of parameter definitions and calls <see cref="TryAddToDocument"/> 
    /// for each definition.
    /// </remarks>
    public static void TryAddToDocument(this IEnumerable<ExternalDefinition> definitions, Document doc, IEnumerable<BuiltInCategory> categories, BindingKind bindingKind = BindingKind.Instance, BuiltInParameterGroup parameterGroup = BuiltInParameterGroup.INVALID)
    {
        // These checks run before the loop. Without them, a null doc or categories would go
        // unnoticed whenever definitions is empty.
        definitions.ThrowIfNull();
        doc.ThrowIfNull();
        categories.ThrowIfNull();

        foreach (var definition in definitions)
        {
            // Each definition gets its own binding built from the same categories. If one
            // insertion throws, the definitions already handled stay bound.
            TryAddToDocument(definition, doc, categories, bindingKind, parameterGroup);
        }
    }
}
