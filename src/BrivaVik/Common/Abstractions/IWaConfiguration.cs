namespace BrivaVik.Common.Abstractions
{
    /// <summary>
    /// A catalogue configuration (WA or plate). Always used together with
    /// IConfiguratorConfiguration, which already supplies Country, so Country is not declared here
    /// (declaring it twice would make it ambiguous under the double constraint).
    /// </summary>
    public interface IWaConfiguration
    {
        string Code { get; }

        /// <summary>
        /// Name of the Revit type for the given item of this configuration.
        /// </summary>
        string GetSymbolName(IItem item);
    }
}
