/*
 * Holds the user's saved settings: theme, version, country, update installer path, and the Wa and
 * plate selections with their filters and placement values. It serves as both the user settings
 * and the update preferences.
 */
using FennoLio.Core.Common;
using FennoLio.Core.Common.Abstractions;
using FennoLio.Core.Common.Models;
using FennoLio.Core.Configurators.Filtering.Models;
using FennoLio.Updates;

using FennoLio.UI.Styles;

using System.Collections.Generic;

namespace BrivaVik.Common.Models
{
    public class UserPreferences : IUserSettings, IUpdatePreferences
    {
        /// <summary>
        /// These constants also serve as the initial values of the matching properties below.
        /// </summary>
        public const int DefaultWaPlacementElevation = 300;
        public const int DefaultPlatePlacementElevation = 300;
        public const int DefaultPlatesGroupingDistance = 200;


        /// <summary>
        /// Set to the running application's version when the object is created.
        /// </summary>
        public string Version { get; set; } = global::Application.Version;
        public string Theme { get; set; } = FennoLio.UI.Styles.Theme.Light.ToString();
        /// <summary>
        /// New preferences start with the country whose code is "DE".
        /// </summary>
        public Country SelectedCountry { get; set; } = Countries.GetByCode("DE");
        public string UpdateInstallerTempPath { get; set; }

        /// <summary>
        /// Stays null until an item is chosen.
        /// </summary>
        public string SelectedWaItemCode { get; set; }

        /// <summary>
        /// Filter lists start empty rather than null, so they can be enumerated before any filter
        /// is saved.
        /// </summary>
        public IList<ConfiguratorFilter> SelectedWaFunctionFilters { get; set; } = new List<ConfiguratorFilter>();
        public int WaPlacementElevation { get; set; } = DefaultWaPlacementElevation;

        public string SelectedPlateItemCode { get; set; }

        public IList<ConfiguratorFilter> SelectedPlatesFilters { get; set; } = new List<ConfiguratorFilter>();
        public int PlatePlacementElevation { get; set; } = DefaultPlatePlacementElevation;
        public int PlatesGroupingDistance { get; set; } = DefaultPlatesGroupingDistance;
    }
}
