/*
 * Carries one configurator item for display, with its code, configuration code, function, tooltip,
 * image bytes and a list of item strings. Identity rests only on SelectedItemCode, so two DTOs
 * with the same code but different images or tooltips are treated as duplicates in sets or
 * Distinct.
 */
using System.Collections.Generic;

namespace BrivaVik.Common.Dtos
{
    public class ConfiguratorItemDto
    {
        public ConfiguratorItemDto(string itemCode, string configurationCode, string function, string tooltip, byte[] image)
        {
            SelectedItemCode = itemCode;
            ConfigurationCode = configurationCode;
            Function = function;
            Tooltip = tooltip;
            Image = image;
            // Starts as an empty list rather than null, so callers can add to it right after
            // construction.
            Items = new List<string>();
        }


        public string SelectedItemCode { get; set; }
        public string ConfigurationCode { get; set; }
        public string Function { get; set; }
        public string Tooltip { get; set; }
        public byte[] Image { get; set; }
        public IList<string> Items { get; set; }


        public override bool Equals(object obj)
        {
            if (obj is not ConfiguratorItemDto item) return false;
            // Compares only the code passed to the constructor as itemCode; the other fields do
            // not take part.
            return SelectedItemCode == item.SelectedItemCode;
        }

        public override int GetHashCode()
        {
            return SelectedItemCode.GetHashCode();
        }
    }
}
