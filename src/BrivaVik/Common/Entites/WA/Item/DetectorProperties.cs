/*
 * JSON shape of a detector's Properties, copied field by field into Detector.
 */
namespace BrivaVik.Common.Entites.WA.Item
{
    public class DetectorProperties
    {
        public string MaxReachSideways { get; set; }
        public string WithButton { get; set; }
        public string Model { get; set; }
        public string WirelessTransmission { get; set; }
    }
}
