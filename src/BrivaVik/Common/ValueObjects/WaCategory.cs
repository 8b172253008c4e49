namespace BrivaVik.Common.ValueObjects
{
    /// <summary>
    /// Kind of catalogue item. The names are shown lower-cased in messages, e.g. "plate".
    /// </summary>
    public enum WaCategory
    {
        WiringAccessory,
        Plate
    }
}
