/*
 * Communication outlet item; GetSymbolName appends all seven of its string properties, each as
 * _Name(value), after the converted Function.
 */
namespace BrivaVik.Common.Entites.WA.Item
{
    public class CommunicationOutlet : BaseItem
    {
        public string OutletDirection { get; set; }
        public string NumberOfConnector { get; set; }
        public string Utilization { get; set; }
        public string UtilizationDetails { get; set; }
        public string Category { get; set; }
        public string ConnectionType { get; set; }
        public string TypeOfShielding { get; set; }

        /// <summary>
        /// Overwrites all seven declared fields with the deserialized values, so a symbol name
        /// built afterwards reflects the JSON. Adding a string property here also adds it to every
        /// generated name unless it carries SymbolNameIgnore.
        /// </summary>
        internal override void UnpackJsonProperties()
        {
            var properties = DeserializeProperties<CommunicationOutletProperties>();
            OutletDirection = properties.OutletDirection;
            NumberOfConnector = properties.NumberOfConnector;
            Utilization = properties.Utilization;
            UtilizationDetails = properties.UtilizationDetails;
            Category = properties.Category;
            ConnectionType = properties.ConnectionType;
            TypeOfShielding = properties.TypeOfShielding;
        }
    }
}
