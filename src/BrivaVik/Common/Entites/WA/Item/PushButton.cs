/*
 * Push button item with twelve string properties. GetSymbolName appends each of them as
 * _Name(value) after the converted Function, so the names grow long.
 */
namespace BrivaVik.Common.Entites.WA.Item
{
    public class PushButton : BaseItem
    {
        /// <summary>
        /// Any string property added to this class changes every push button's symbol name unless
        /// it carries SymbolNameIgnore.
        /// </summary>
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

        /// <summary>
        /// Overwrites all twelve fields from the JSON. For example, with Function "PB" and only
        /// WiredConnectionType "Screw" set, the name contains "_WiredConnectionType(Screw)", and
        /// each null field shows empty parentheses such as "_WithLED()".
        /// </summary>
        internal override void UnpackJsonProperties()
        {
            var properties = DeserializeProperties<PushButtonProperties>();
            WiredConnectionType = properties.WiredConnectionType;
            ChangeOverContacts = properties.ChangeOverContacts;
            NormallyClosedContacts = properties.NormallyClosedContacts;
            NormallyOpenContacts = properties.NormallyOpenContacts;
            SignalContacts = properties.SignalContacts;
            CommonConnectionPoint = properties.CommonConnectionPoint;
            WithLED = properties.WithLED;
            LabelOlder = properties.LabelOlder;
            Engraved = properties.Engraved;
            ForVisuallyImpairedUsers = properties.ForVisuallyImpairedUsers;
            WithTactileMarking = properties.WithTactileMarking;
            WithGuideMouthHeldRod = properties.WithGuideMouthHeldRod;
        }
    }
}
