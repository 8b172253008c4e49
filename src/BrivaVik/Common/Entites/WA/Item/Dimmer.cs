/*
 * Dimmer item; its symbol name is Function plus a single _TypeOfActuator(value) segment.
 */
namespace BrivaVik.Common.Entites.WA.Item
{
    public class Dimmer : BaseItem
    {
        public string TypeOfActuator { get; set; }

        internal override void UnpackJsonProperties()
        {
            var properties = DeserializeProperties<DimmerProperties>();
            TypeOfActuator = properties.TypeOfActuator;
        }
    }
}
