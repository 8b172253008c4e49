/*
 * JSON shape of a USB outlet's Properties. UsbOutlet.UnpackJsonProperties copies each of these
 * eight fields into its same-named property.
 */
namespace BrivaVik.Common.Entites.WA.Item
{
    public class UsbOutletProperties
    {
        public string OutletDirection { get; set; }
        public string Frequency { get; set; }
        public string MaxOutputCurrent { get; set; }
        public string NumberOfPortsUSBA { get; set; }
        public string NumberOfPortsUSBC { get; set; }
        public string OperatingVoltage { get; set; }
        public string OutputVoltage { get; set; }
        public string PowerConsumption { get; set; }
    }
}
