/*
 * Maps a row of the PlateConfiguration table by its explicit Code key and turns the plate's
 * attributes into text. ToString gives a readable summary, and GetSymbolName builds a labelled key
 * from the inherited Country, every attribute and the given item's Function. Equality and hashing
 * use only Code, so two objects with the same Code but different attributes count as the same
 * configuration. String properties default to empty, so unset values give empty segments rather
 * than nulls.
 */
using Dapper.Contrib.Extensions;
using FennoLio.Core.Configurators.Common.Models;
using BrivaVik.Common.Abstractions;
using System.Text;

namespace BrivaVik.Common.Entites.Plate
{
    [Table("PlateConfiguration")]
    public class PlateConfiguration : ConfiguratorConfigurationBase, IWaConfiguration
    {
        [ExplicitKey]
        public string Code { get; set; } = string.Empty;
        public string Range { get; set; } = string.Empty;
        public string Category { get; set; } = string.Empty;
        public string MountingMode { get; set; } = string.Empty;
        public string Colour { get; set; } = string.Empty;
        public string Material { get; set; } = string.Empty;
        public string MaterialQuality { get; set; } = string.Empty;
        public string RalNumber { get; set; } = string.Empty;
        public int CenterToCenterDistance { get; set; }
        public double Module { get; set; }
        public string Stack { get; set; } = string.Empty;
        public string Shape { get; set; } = string.Empty;
        public string Led { get; set; } = string.Empty;
        public string Label { get; set; } = string.Empty;
        public string DoubleSocket { get; set; } = string.Empty;
        public double Size { get; set; }
        public string SurfaceFinishing { get; set; } = string.Empty;


        public override string ToString()
        {
            var result = new StringBuilder();
            result.Append($"Range: {Range} | Category: {Category} | Mounting mode: {MountingMode} | Colour: {Colour} | Material: {Material}");
            // Stack appears under the label "Monoblock", both here and in GetSymbolName.
            result.Append($" | Material quality: {MaterialQuality} | RAL: {RalNumber} | Center to center distance: {CenterToCenterDistance}mm | Module: {Module} | Monoblock: {Stack}");
            result.Append($" | Shape: {Shape} | Led: {Led} | Label: {Label} | Double socket: {DoubleSocket} | Size: {Size} | Surface finish: {SurfaceFinishing}");

            return result.ToString();
        }

        public override bool Equals(object obj)
        {
            if (obj is not PlateConfiguration configuration) return false;
            return Code == configuration.Code;
        }

        public override int GetHashCode()
        {
            // Matches Equals, which compares Code alone; a null Code hashes to 0.
            return Code?.GetHashCode() ?? 0;
        }


        /// <summary>
        /// Each segment is the label followed by the value, with spaces kept inside the labels.
        /// Range "R", Function "F" and all other strings empty with numbers 0 give a string that
        /// starts "Country__Category__Range_R" and ends "_Size_0_Surface finish__Function_F".
        /// Module and Size are doubles formatted with the current culture, so 2.5 may print as
        /// "2,5" on some machines.
        /// </summary>
        public string GetSymbolName(IItem item)
        {
            // Uses item.Function directly, not item.GetSymbolName(), unlike WaConfiguration.
            return $"Country_{Country}" +
                $"_Category_{Category}" +
                $"_Range_{Range}" +
                $"_Mounting mode_{MountingMode}" +
                $"_Material_{Material}" +
                $"_Material quality_{MaterialQuality}" +
                $"_Colour_{Colour}" +
                $"_Ral number_{RalNumber}" +
                $"_Center to center distance_{CenterToCenterDistance}" +
                $"_Module_{Module}" +
                $"_Monoblock_{Stack}" +
                $"_Shape_{Shape}" +
                $"_Led_{Led}" +
                $"_Label_{Label}" +
                $"_Double socket_{DoubleSocket}" +
                $"_Size_{Size}" +
                $"_Surface finish_{SurfaceFinishing}" +
                $"_Function_{item.Function}";
        }
    }
}
