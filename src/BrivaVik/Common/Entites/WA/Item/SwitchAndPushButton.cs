/*
 * Combined switch and push button item whose seven string properties each appear in its symbol
 * name as _Name(value).
 */
namespace BrivaVik.Common.Entites.WA.Item
{
    public class SwitchAndPushButton : BaseItem
    {
        public string WiredConnectionType { get; set; }
        public string WithLED { get; set; }
        public string LabelOlder { get; set; }
        public string Engraved { get; set; }
        public string ForVisuallyImpairedUsers { get; set; }
        public string WithTactileMarking { get; set; }
        public string WithGuideMouthHeldRod { get; set; }

        /// <summary>
        /// Overwrites all seven fields from the JSON, so a symbol name built afterwards reflects
        /// the stored properties. A null value still adds its label with empty parentheses, e.g.
        /// "_Engraved()".
        /// </summary>
        internal override void UnpackJsonProperties()
        {
            var properties = DeserializeProperties<SwitchAndPushButtonProperties>();
            WiredConnectionType = properties.WiredConnectionType;
            WithLED = properties.WithLED;
            LabelOlder = properties.LabelOlder;
            Engraved = properties.Engraved;
            ForVisuallyImpairedUsers = properties.ForVisuallyImpairedUsers;
            WithTactileMarking = properties.WithTactileMarking;
            WithGuideMouthHeldRod = properties.WithGuideMouthHeldRod;
        }
    }
}
