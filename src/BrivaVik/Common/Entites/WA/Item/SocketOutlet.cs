/*
 * Socket outlet item, the largest item type, with fifteen string properties. Every one of them
 * appears in the symbol name as _Name(value) after the converted Function.
 */
namespace BrivaVik.Common.Entites.WA.Item
{
    public class SocketOutlet : BaseItem
    {
        /// <summary>
        /// Each string property declared here becomes part of every socket outlet's symbol name,
        /// unless it is marked SymbolNameIgnore or made a non-string type.
        /// </summary>
        public string NumberOfUnits { get; set; }
        public string EnhancedContacts { get; set; }
        public string WiredConnectionType { get; set; }
        public string CurrentRating { get; set; }
        public string RotatedOutlet { get; set; }
        public string LabelOlder { get; set; }
        public string OutletCover { get; set; }
        public string WithLED { get; set; }
        public string WithCircuitBreaker { get; set; }
        public string ForVisuallyImpairedUsers { get; set; }
        public string Engraved { get; set; }
        public string WithPlate { get; set; }
        public string SurfacePlateShape { get; set; }
        public string WithTwoUSBC { get; set; }
        public string SpecialPurposeSocketOutlets { get; set; }

        /// <summary>
        /// Overwrites all fifteen fields from the JSON. For example, with CurrentRating "16A" the
        /// name contains "_CurrentRating(16A)"; a null field such as WithPlate still adds
        /// "_WithPlate()".
        /// </summary>
        internal override void UnpackJsonProperties()
        {
            var properties = DeserializeProperties<SocketOutletProperties>();
            NumberOfUnits = properties.NumberOfUnits;
            EnhancedContacts = properties.EnhancedContacts;
            WiredConnectionType = properties.WiredConnectionType;
            CurrentRating = properties.CurrentRating;
            RotatedOutlet = properties.RotatedOutlet;
            LabelOlder = properties.LabelOlder;
            OutletCover = properties.OutletCover;
            WithLED = properties.WithLED;
            WithCircuitBreaker = properties.WithCircuitBreaker;
            ForVisuallyImpairedUsers = properties.ForVisuallyImpairedUsers;
            Engraved = properties.Engraved;
            WithPlate = properties.WithPlate;
            SurfacePlateShape = properties.SurfacePlateShape;
            WithTwoUSBC = properties.WithTwoUSBC;
            SpecialPurposeSocketOutlets = properties.SpecialPurposeSocketOutlets;
        }
    }
}
