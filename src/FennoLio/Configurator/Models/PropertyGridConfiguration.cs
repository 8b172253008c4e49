namespace FennoLio.Configurator.Models;

/// <summary>
/// Layout of the selectors in the configurator grid. The selectors fill the columns row by row.
/// </summary>
public class PropertyGridConfiguration
{
    /// <summary>
    /// Number of columns when dynamic resize is off. With dynamic resize on, the column count
    /// follows the grid width instead.
    /// </summary>
    public int ColumnCount { get; set; } = 2;

    /// <summary>
    /// Space between two columns, in device-independent units.
    /// </summary>
    public double ColumnSpacing { get; set; } = 8;

    /// <summary>
    /// Space between two rows, in device-independent units.
    /// </summary>
    public double RowSpacing { get; set; } = 8;
}
