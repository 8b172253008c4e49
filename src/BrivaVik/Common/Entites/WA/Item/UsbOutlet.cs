/*
 * USB outlet item with eight string properties, each appended to its symbol name as _Name(value)
 * after the converted Function.
 */
namespace BrivaVik.Common.Entites.WA.Item
{
    public class UsbOutlet : BaseItem
    {
        public string OutletDirection { get; set; }
        public string Frequency { get; set; }
        public string MaxOutputCurrent { get; set; }
        public string NumberOfPortsUSBA { get; set; }
        public string NumberOfPortsUSBC { get; set; }
        public string OperatingVoltage { get; set; }
        public string OutputVoltage { get; set; }
        public string PowerConsumption { get; set; }

        /// <summary>
        /// Overwrites all eight fields from the JSON. For example, NumberOfPortsUSBC "2" yields
        /// "_NumberOfPortsUSBC(2)" in the name, and a null field yields empty parentheses.
        /// </summary>
        internal override void UnpackJsonProperties()
        {
            var properties = DeserializeProperties<UsbOutletProperties>();
            OutletDirection = properties.OutletDirection;
            Frequency = properties.Frequency;
            MaxOutputCurrent = properties.MaxOutputCurrent;
            NumberOfPortsUSBA = properties.NumberOfPortsUSBA;
            NumberOfPortsUSBC = properties.NumberOfPortsUSBC;
            OperatingVoltage = properties.OperatingVoltage;
            OutputVoltage = properties.OutputVoltage;
            PowerConsumption = properties.PowerConsumption;
        }
    }
}
