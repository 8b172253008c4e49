/*
 * JSON shape for SwitchAndPushButton's Properties; the item's UnpackJsonProperties copies each of
 * these seven fields into its same-named property.
 */
namespace BrivaVik.Common.Entites.WA.Item
{
    public class SwitchAndPushButtonProperties
    {
        public string WiredConnectionType { get; set; }
        public string WithLED { get; set; }
        public string LabelOlder { get; set; }
        public string Engraved { get; set; }
        public string ForVisuallyImpairedUsers { get; set; }
        public string WithTactileMarking { get; set; }
        public string WithGuideMouthHeldRod { get; set; }
    }
}
