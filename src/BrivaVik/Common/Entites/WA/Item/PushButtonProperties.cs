/*
 * JSON shape of a push button's Properties. PushButton.UnpackJsonProperties copies each of these
 * twelve fields into its same-named property, so a field added here also needs a matching
 * assignment there.
 */
namespace BrivaVik.Common.Entites.WA.Item
{
    public class PushButtonProperties
    {
        public string WiredConnectionType { get; set; }
        public string ChangeOverContacts { get; set; }
        public string NormallyClosedContacts { get; set; }
        public string NormallyOpenContacts { get; set; }
        public string SignalContacts { get; set; }
        public string CommonConnectionPoint { get; set; }
        public string WithLED { get; set; }
        public string LabelOlder { get; set; }
        public string Engraved { get; set; }
        public string ForVisuallyImpairedUsers { get; set; }
        public string WithTactileMarking { get; set; }
        public string WithGuideMouthHeldRod { get; set; }
    }
}
