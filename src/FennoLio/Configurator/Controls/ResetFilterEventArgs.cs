using System;
using FennoLio.Configurator.Abstractions;

namespace FennoLio.Configurator.Controls;

/// <summary>
/// Raised when a selector's filter is reset. For the key property nothing was reset and
/// IsKeyProperty is true.
/// </summary>
public class ResetFilterEventArgs : EventArgs
{
    public ResetFilterEventArgs(string propertyName, IConfiguratorControlData data, bool isKeyProperty)
    {
        PropertyName = propertyName;
        Data = data;
        IsKeyProperty = isKeyProperty;
    }

    public string PropertyName { get; }

    public IConfiguratorControlData Data { get; }

    public bool IsKeyProperty { get; }
}
