/*
 * JSON shape of a socket outlet's Properties. SocketOutlet.UnpackJsonProperties assigns each of
 * these fifteen fields to its same-named property, so new fields need a matching assignment there.
 */
namespace BrivaVik.Common.Entites.WA.Item
{
    public class SocketOutletProperties
    {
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
    }
}
