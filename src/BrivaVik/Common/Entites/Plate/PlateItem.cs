/*
 * Maps a row of the PlateItem table keyed by ItemCode. Its symbol name is just the Function value,
 * and it has no stored properties to unpack.
 */
using Dapper.Contrib.Extensions;
using BrivaVik.Common.Abstractions;

namespace BrivaVik.Common.Entites.Plate
{
    [Table("PlateItem")]
    public class PlateItem : IItem
    {
        [Key]
        public string ItemCode { get; set; }
        public string ConfigurationCode { get; set; }
        public string RevitFamilyName { get; set; }
        public string ShortCode { get; set; }
        public string Function { get; set; }
        public byte[] Image { get; set; }


        public string GetSymbolName()
        {
            return Function;
        }

        /// <summary>
        /// Has an empty body, so calling it leaves the item unchanged.
        /// </summary>
        public void UnpackJsonProperties()
        {
        }
    }
}
