/*
 * JSON shape for CommunicationOutlet's Properties; the item's UnpackJsonProperties copies each of
 * these seven fields into its own same-named property.
 */
namespace BrivaVik.Common.Entites.WA.Item
{
    public class CommunicationOutletProperties
    {
        public string OutletDirection { get; set; }
        public string NumberOfConnector { get; set; }
        public string Utilization { get; set; }
        public string UtilizationDetails { get; set; }
        public string Category { get; set; }
        public string ConnectionType { get; set; }
        public string TypeOfShielding { get; set; }
    }
}
