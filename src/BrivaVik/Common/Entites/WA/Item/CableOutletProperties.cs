/*
 * JSON shape of a cable outlet's Properties; CableOutlet copies each field into its same-named
 * property.
 */
namespace BrivaVik.Common.Entites.WA.Item
{
    public class CableOutletProperties
    {
        public string MinBuiltInDepth { get; set; }
        public string OutletDirection { get; set; }
        public string NumberOfConnector { get; set; }
        public string UtilizationDetails { get; set; }
    }
}
