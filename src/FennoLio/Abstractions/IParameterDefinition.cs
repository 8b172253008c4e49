/*
 * Describes a Revit parameter: its name, Guid, group name and built-in group, whether it binds per
 * instance or per type, its data type, the categories it applies to, and three settable flags.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using FennoLio.Configurator.Internals;
using FennoLio.Configurator.Models;
using FennoLio.Core.Common.Models;
using FennoLio.Core.Common.ValueObjects;
using FennoLio.Core.Extensions;
using FennoLio.UI.Common.Constants;

namespace FennoLio.Abstractions;

public interface IParameterDefinition
{
    string Name { get; }

    string Guid { get; }

    string GroupName { get; }

    BindingKind BindingKind { get; }

    ForgeTypeId ParameterType { get; }

    BuiltInParameterGroup ParameterGroup { get; }

    bool UserModifable { get; set; }

    bool HideWhenNoValue { get; set; }

    bool Visible { get; set; }

    IEnumerable<BuiltInCategory> Categories { get; }

    /// <summary>
    /// IDefinitionConfig has no members for group, binding or categories, so the config returned
    /// here carries only the name, type, Guid and the three flags.
    /// </summary>
    IDefinitionConfig ToConfig();
}
