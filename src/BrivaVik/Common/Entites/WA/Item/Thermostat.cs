/*
 * Thermostat item; its symbol name is Function plus a single _Usage(value) segment.
 */
namespace BrivaVik.Common.Entites.WA.Item
{
    public class Thermostat : BaseItem
    {
        public string Usage { get; set; }

        internal override void UnpackJsonProperties()
        {
            var properties = DeserializeProperties<ThermostatProperties>();
            Usage = properties.Usage;
        }
    }
}
