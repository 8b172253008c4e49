/*
 * JSON shape for CommunicationOutletOnlyRocker; the field names match the item's, including the
 * plural NumberOfConnectors.
 */
namespace BrivaVik.Common.Entites.WA.Item
{
    public class CommunicationOutletOnlyRockerProperties
    {
        public string OutletDirection { get; set; }
        public string NumberOfConnectors { get; set; }
        public string Utilization { get; set; }
        public string UtilizationDetails { get; set; }
    }
}
