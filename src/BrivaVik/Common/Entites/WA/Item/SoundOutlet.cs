/*
 * Sound outlet item whose symbol name includes its five string properties, Colour among them.
 */
namespace BrivaVik.Common.Entites.WA.Item
{
    public class SoundOutlet : BaseItem
    {
        public string Colour { get; set; }
        public string MinBuiltInDepth { get; set; }
        public string OutletDirection { get; set; }
        public string NumberOfConnector { get; set; }
        public string UtilizationDetails { get; set; }

        /// <summary>
        /// Copies four fields from the JSON; Colour is not among them and keeps whatever value it
        /// already had.
        /// </summary>
        internal override void UnpackJsonProperties()
        {
            var properties = DeserializeProperties<SoundOutletProperties>();
            MinBuiltInDepth = properties.MinBuiltInDepth;
            OutletDirection = properties.OutletDirection;
            NumberOfConnector = properties.NumberOfConnector;
            UtilizationDetails = properties.UtilizationDetails;
        }
    }
}
