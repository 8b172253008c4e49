/*
 * Creates control descriptors and sets them up through chained extension methods, each of which
 * returns the control it was given. If a helper does not apply to the control, or its argument is
 * null, the control comes back unchanged. Example:
 * CreateComboBoxControl().AddComboboBoxResetCommand(cmd).AddNumberBoxStepValue(5) sets the command
 * and ignores the step.
 */
using FennoLio.Core.Configurators.Common.Abstractions;
using FennoLio.Core.Configurators.Common.Enums;
using FennoLio.Core.Configurators.Common.Models;
using System;
using System.Windows.Input;

namespace FennoLio.Core.Configurators.Factories
{
    public static class ConfiguratorControlFactory
    {
        public static IConfiguratorControl CreateComboBoxControl()
        {
            return new ComboBoxControl();
        }

        public static IConfiguratorControl AddComboboBoxResetCommand(this IConfiguratorControl control, ICommand command)
        {
            // This reads the Type property, so a null control throws NullReferenceException here.
            // The number-box helpers use a pattern match instead and simply return the null.
            if(control.Type != ControlType.ComboBox)
            {
                return control;
            }

            // A null command leaves any command already set in place rather than clearing it.
            if(command == null)
            {
                return control;
            }

            control.Command = command;

            return control;
        }

        public static IConfiguratorControl AddComboDropDownClosedEventHandler(this IConfiguratorControl control, EventHandler eventHandler)
        {
            if (control.Type != ControlType.ComboBox)
            {
                return control;
            }

            if (eventHandler == null)
            {
                return control;
            }

            // The assignment replaces any earlier handler rather than adding to it.
            control.EventHandler = eventHandler;

            return control;
        }

        public static IConfiguratorControl CreateCheckBoxControl()
        {
            return new CheckBoxControl();
        }

        public static IConfiguratorControl CreateNumberBoxControl()
        {
            return new NumberBoxControl();
        }

        public static IConfiguratorControl AddNumberBoxMinAndMaxValues(this IConfiguratorControl control, int min, int max)
        {
            if(control is NumberBoxControl numberBoxControl)
            {
                numberBoxControl.Min = min;
                numberBoxControl.Max = max;
            }

            return control;
        }

        public static IConfiguratorControl AddNumberBoxStepValue(this IConfiguratorControl control, int step)
        {
            if (control is NumberBoxControl numberBoxControl)
            {
                numberBoxControl.Step = step;
            }

            return control;
        }
    }
}
