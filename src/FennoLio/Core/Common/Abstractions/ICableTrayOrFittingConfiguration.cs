/*
 * Gives a cable tray or fitting configuration a settable integer height and width.
 */
namespace FennoLio.Core.Common.Abstractions;

public interface ICableTrayOrFittingConfiguration
{
    int Height { get; set; }
    int Width { get; set; }
}
