/*
 * JSON shape of a sound outlet's Properties, copied field by field into SoundOutlet.
 */
namespace BrivaVik.Common.Entites.WA.Item
{
    public class SoundOutletProperties
    {
        public string MinBuiltInDepth { get; set; }
        public string OutletDirection { get; set; }
        public string NumberOfConnector { get; set; }
        public string UtilizationDetails { get; set; }
    }
}
