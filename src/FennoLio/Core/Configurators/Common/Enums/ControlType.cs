/*
 * Lists the kinds of configurator control: check box, combo box or number box.
 */
namespace FennoLio.Core.Configurators.Common.Enums;

public enum ControlType
{
    CheckBox,
    ComboBox,
    NumberBox
}
