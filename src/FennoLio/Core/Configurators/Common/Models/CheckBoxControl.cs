/*
 * Describes a check-box control with a fixed CheckBox type and a settable handler and command; the
 * factory's combo-box helpers leave it unchanged.
 */
using FennoLio.Core.Configurators.Common.Abstractions;
using FennoLio.Core.Configurators.Common.Enums;
using System;
using System.Windows.Input;

namespace FennoLio.Core.Configurators.Common.Models
{
    public class CheckBoxControl : IConfiguratorControl
    {
        public ControlType Type => ControlType.CheckBox;
        public EventHandler EventHandler { get; set; }
        public ICommand Command { get; set; }
    }
}
