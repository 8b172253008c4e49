namespace BrivaVik.Common.Abstractions
{
    /// <summary>
    /// A catalogue item (a wiring accessory row or a plate) that one configuration offers. It does
    /// not carry Country, because plate items have none; and UnpackJsonProperties stays on the
    /// classes, because BaseItem keeps it internal.
    /// </summary>
    public interface IItem
    {
        string ItemCode { get; }
        /// <summary>
        /// Code of the configuration this item belongs to.
        /// </summary>
        string ConfigurationCode { get; }
        /// <summary>
        /// Name of the function (WA) or of the plate type (plates).
        /// </summary>
        string Function { get; }
        /// <summary>
        /// File name, with extension, of the family in Resources/Families.
        /// </summary>
        string RevitFamilyName { get; }
        string ShortCode { get; }

        /// <summary>
        /// The item's own part of the type name that the configuration builds.
        /// </summary>
        string GetSymbolName();
    }
}
