/*
 * Detector item whose four string properties each appear in its symbol name as _Name(value).
 */
namespace BrivaVik.Common.Entites.WA.Item
{
    public class Detector : BaseItem
    {
        public string MaxReachSideways { get; set; }
        public string WithButton { get; set; }
        public string Model { get; set; }
        public string WirelessTransmission { get; set; }

        /// <summary>
        /// Copies all four fields from the JSON; a field left null shows as empty parentheses, e.g.
        /// "_Model()".
        /// </summary>
        internal override void UnpackJsonProperties()
        {
            var properties = DeserializeProperties<DetectorProperties>();
            MaxReachSideways = properties.MaxReachSideways;
            WithButton = properties.WithButton;
            Model = properties.Model;
            WirelessTransmission = properties.WirelessTransmission;
        }
    }
}
