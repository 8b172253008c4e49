/*
 * Defines the shape that AntennaOutlet deserializes its stored properties into. The property names
 * match AntennaOutlet's fields one-for-one.
 */
namespace BrivaVik.Common.Entites.WA.Item
{
    public class AntennaOutletProperties
    {
        public string OutletDirection { get; set; }
        public string NumberOfOutlets { get; set; }
        public string Utilization { get; set; }
        public string UtilizationDetails { get; set; }
        public string TapLossAt2150MHz { get; set; }
        public string TapLossAt860MHz { get; set; }
        public string ThroughLossAt2150MHz { get; set; }
        public string ThroughLossAt860MHz { get; set; }
    }
}
