/*
 * Maps a row of the PlateType table, keyed by Name, with orientation, row count, module count and
 * two images. Equality compares Name, Orientation, RowsCount and Modules. The hash uses Name
 * alone, which stays consistent because equal objects always share a Name.
 */
using Dapper.Contrib.Extensions;
using FennoLio.Core.Common.ValueObjects;
using System;

namespace BrivaVik.Common.Entites.Plate
{
    [Table("PlateType")]
    public class PlateType
    {
        [Key]
        public string Name { get; set; } = string.Empty;
        public int Orientation { get; set; }
        /// <summary>
        /// Maps the stored integer to the enum: 0 gives Vertical, 1 gives Horizontal, and any other
        /// value, such as 2 or -1, also gives Horizontal.
        /// </summary>
        public Orientation OrientationEnum => Orientation switch
        {
            0 => FennoLio.Core.Common.ValueObjects.Orientation.Vertical,
            1 => FennoLio.Core.Common.ValueObjects.Orientation.Horizontal,
            _ => FennoLio.Core.Common.ValueObjects.Orientation.Horizontal,
        };
        public int RowsCount { get; set; }
        public int Modules { get; set; }
        public byte[] SmallImage { get; set; } = Array.Empty<byte>();
        public byte[] LargeImage { get; set; } = Array.Empty<byte>();


        public override bool Equals(object obj)
        {
            if (obj is not PlateType type) return false;

            return Name == type.Name &&
                Orientation == type.Orientation &&
                RowsCount == type.RowsCount &&
                Modules == type.Modules;
        }

        public override int GetHashCode()
        {
            return (17 * 23) + Name.GetHashCode();
        }
    }
}
