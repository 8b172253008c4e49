/*
 * Maps a row of the WaConfiguration table by its explicit Code key. GetSymbolName joins the
 * inherited Country and seven attributes with underscores and appends the item's own symbol name;
 * ToString gives a readable summary. Equality and hashing use only Code.
 */
using Dapper.Contrib.Extensions;
using FennoLio.Core.Configurators.Common.Models;
using BrivaVik.Common.Abstractions;
using System.Text;

namespace BrivaVik.Common.Entites.WA
{
    [Table("WaConfiguration")]
    public class WaConfiguration : ConfiguratorConfigurationBase, IWaConfiguration
    {
        [ExplicitKey]
        public string Code { get; set; }
        public string Range { get; set; }
        public string Category { get; set; }
        public string MountingMode { get; set; }
        public string Material { get; set; }
        public string Colour { get; set; }
        public string RalNumber { get; set; }
        public string SurfaceFinishing { get; set; }


        /// <summary>
        /// Segments carry no labels, only values. Country "C", Category "K", Range "R",
        /// MountingMode "M", Material "S", Colour "W", RalNumber "9", SurfaceFinishing "G" and an
        /// item symbol "F" give "C_K_R_M_S_W_9_G_F". Properties here have no defaults, but string
        /// concatenation turns null into empty, so missing values leave adjacent underscores. A
        /// PlateItem passed in would add its Function.
        /// </summary>
        public string GetSymbolName(IItem item)
        {
            return Country + 
                "_" + Category + 
                "_" + Range + 
                "_" + MountingMode + 
                "_" + Material + 
                "_" + Colour + 
                "_" + RalNumber + 
                "_" + SurfaceFinishing +
                $"_{item.GetSymbolName()}";
        }

        public override bool Equals(object obj)
        {
            if (obj is not WaConfiguration configuration) return false;
            return Code == configuration.Code;
        }

        public override int GetHashCode()
        {
            // Null-safe to match Equals, which compares Code alone; a null Code hashes to 0.
            return Code?.GetHashCode() ?? 0;
        }

        public override string ToString()
        {
            StringBuilder result = new StringBuilder();
            result.Append($"Code: {Code} | Range: {Range} | Category: {Category} | Mounting mode: {MountingMode} | Colour: {Colour} | Material: {Material}");
            result.Append($" | RAL: {RalNumber} | Surface finish: {SurfaceFinishing}");

            return result.ToString();
        }
    }
}
