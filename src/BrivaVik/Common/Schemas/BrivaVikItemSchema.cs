using FennoLio.Core.Configurators.Filtering.Models;
using BrivaVik.Common.ValueObjects;
using System.Collections.Generic;

namespace BrivaVik.Common.Schemas
{
    /// <summary>
    /// Stored as JSON in Revit extensible storage on each loaded type, so a placed element can be
    /// traced back to its catalogue item and the selector filters it was configured with.
    /// </summary>
    public class BrivaVikItemSchema
    {
        public string ItemCode { get; set; }
        public WaCategory Category { get; set; }
        /// <summary>
        /// File name of the family the type was made from.
        /// </summary>
        public string RevitFamilyName { get; set; }
        /// <summary>
        /// Version of the add-in that created the type.
        /// </summary>
        public string AppVersion { get; set; }
        public List<ConfiguratorFilter> Filters { get; set; } = new List<ConfiguratorFilter>();
    }
}
