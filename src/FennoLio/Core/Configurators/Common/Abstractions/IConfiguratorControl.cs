/*
 * Ties a control kind from ControlType to an event handler and a command, both settable.
 */
using System;
using System.Windows.Input;
using FennoLio.Core.Configurators.Common.Enums;

namespace FennoLio.Core.Configurators.Common.Abstractions;

public interface IConfiguratorControl
{
    ControlType Type { get; }
    public EventHandler EventHandler { get; set; }
    ICommand Command { get; set; }
}
