/*
 * JSON shape holding a thermostat's Usage.
 */
namespace BrivaVik.Common.Entites.WA.Item
{
    public class ThermostatProperties
    {
        public string Usage { get; set; }
    }
}
