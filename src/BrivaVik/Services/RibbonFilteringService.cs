/*
 * Declares an empty service class that has only a parameterless constructor and no state or
 * behaviour.
 */
using FennoLio.Core.Common;
using FennoLio.Core.Extensions;
using FennoLio.Core.User;
using FennoLio.Extensions;
using Nice3point.Revit.Toolkit.External;

namespace BrivaVik.Services
{
    public class RibbonFilteringService
    {
        public RibbonFilteringService()
        {
        }
    }
}
