/*
 * Maps a row of the Function table keyed by Name, with its group, description and two images that
 * default to empty arrays.
 */
using Dapper.Contrib.Extensions;
using System;

namespace BrivaVik.Common.Entites.WA
{
    [Table("Function")]
    public class Function
    {
        [Key]
        public string Name { get; set; } = string.Empty;
        public string Group { get; set; } = string.Empty;
        public string Description { get; set; } = string.Empty;
        public byte[] SmallImage { get; set; } = Array.Empty<byte>();
        public byte[] LargeImage { get; set; } = Array.Empty<byte>();
    }
}
