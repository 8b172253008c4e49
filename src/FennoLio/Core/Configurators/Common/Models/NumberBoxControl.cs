/*
 * Describes a number-box control with Min 0, Max 1000 and Step 1 by default. The factory helpers
 * overwrite these as given, with no check on their order.
 */
using FennoLio.Core.Configurators.Common.Abstractions;
using FennoLio.Core.Configurators.Common.Enums;
using System;
using System.Windows.Input;

namespace FennoLio.Core.Configurators.Common.Models
{
    public class NumberBoxControl : IConfiguratorControl
    {
        public ControlType Type => ControlType.NumberBox;
        public EventHandler EventHandler { get; set; }
        public ICommand Command { get; set; }
        public int Min { get; set; }
        public int Max { get; set; } = 1000;
        public int Step { get; set; } = 1;
    }
}
