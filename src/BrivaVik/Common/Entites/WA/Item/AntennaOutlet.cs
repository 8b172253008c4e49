/*
 * Represents an antenna outlet item whose eight specific values, such as tap and through losses at
 * two frequencies, are kept as strings. After the shared BaseItem values are set,
 * UnpackJsonProperties fills these fields from the item's own serialized properties.
 */
namespace BrivaVik.Common.Entites.WA.Item
{
    public class AntennaOutlet : BaseItem
    {
        public string OutletDirection { get; set; }
        public string NumberOfOutlets { get; set; }
        public string Utilization { get; set; }
        public string UtilizationDetails { get; set; }
        public string TapLossAt2150MHz { get; set; }
        public string TapLossAt860MHz { get; set; }
        public string ThroughLossAt2150MHz { get; set; }
        public string ThroughLossAt860MHz { get; set; }


        /// <summary>
        /// Deserializes from this instance, so it must run after the base properties are copied in.
        /// Each of the eight fields is then taken one-for-one from the AntennaOutletProperties
        /// result.
        /// </summary>
        internal override void UnpackJsonProperties()
        {
            var properties = this.DeserializeProperties<AntennaOutletProperties>();
            OutletDirection = properties.OutletDirection;
            NumberOfOutlets = properties.NumberOfOutlets;
            Utilization = properties.Utilization;
            UtilizationDetails = properties.UtilizationDetails;
            TapLossAt2150MHz = properties.TapLossAt2150MHz;
            TapLossAt860MHz = properties.TapLossAt860MHz;
            ThroughLossAt2150MHz = properties.ThroughLossAt2150MHz;
            ThroughLossAt860MHz = properties.ThroughLossAt860MHz;
        }
    }
}
