/*
 * Lists two cable tray parameters, height and width, each tagged with a ParameterName attribute
 * that holds a name string.
 */
using FennoLio.Core.Attributes;

namespace FennoLio.Core.Common.Models.Parameters;

public enum CableTrayFittingsParameters
{
    [ParameterName("Cable Tray Height")]
    CableTrayHeight,

    [ParameterName("Cable Tray Width")]
    CableTrayWidth
}
