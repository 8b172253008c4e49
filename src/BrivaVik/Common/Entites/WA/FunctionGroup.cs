/*
 * Maps a row of the FunctionGroup table keyed by Name, with two images that default to empty
 * arrays.
 */
using Dapper.Contrib.Extensions;
using System;

namespace BrivaVik.Common.Entites.WA
{
    [Table("FunctionGroup")]
    public class FunctionGroup
    {
        [Key]
        public string Name { get; set; } = string.Empty;
        public byte[] SmallImage { get; set; } = Array.Empty<byte>();
        public byte[] LargeImage { get; set; } = Array.Empty<byte>();
    }
}
