/*
 * Rocker-only communication outlet item. It uses the plural NumberOfConnectors, so its symbol-name
 * label differs from the NumberOfConnector used by other outlets.
 */
namespace BrivaVik.Common.Entites.WA.Item
{
    public class CommunicationOutletOnlyRocker : BaseItem
    {
        public string OutletDirection { get; set; }
        public string NumberOfConnectors { get; set; }
        public string Utilization { get; set; }
        public string UtilizationDetails { get; set; }

        /// <summary>
        /// Fills all four declared fields from the JSON before the symbol name is built.
        /// </summary>
        internal override void UnpackJsonProperties()
        {
            var properties = DeserializeProperties<CommunicationOutletOnlyRockerProperties>();
            OutletDirection = properties.OutletDirection;
            NumberOfConnectors = properties.NumberOfConnectors;
            Utilization = properties.Utilization;
            UtilizationDetails = properties.UtilizationDetails;
        }
    }
}
