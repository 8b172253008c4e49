/*
 * Describes a combo-box control. Its fixed ComboBox type is what lets the factory attach a reset
 * command and a drop-down-closed handler.
 */
using FennoLio.Core.Configurators.Common.Abstractions;
using FennoLio.Core.Configurators.Common.Enums;
using System;
using System.Windows.Input;

namespace FennoLio.Core.Configurators.Common.Models
{
    public class ComboBoxControl : IConfiguratorControl
    {
        public ControlType Type => ControlType.ComboBox;
        public EventHandler EventHandler { get; set; }
        public ICommand Command { get; set; }
    }
}
