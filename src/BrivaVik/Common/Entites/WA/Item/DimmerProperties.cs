/*
 * JSON shape holding a dimmer's TypeOfActuator.
 */
namespace BrivaVik.Common.Entites.WA.Item
{
    public class DimmerProperties
    {
        public string TypeOfActuator { get; set; }
    }
}
