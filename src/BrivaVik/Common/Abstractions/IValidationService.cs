using Autodesk.Revit.DB;
using BrivaVik.Common.Schemas;
using System;
using System.Collections.Generic;

namespace BrivaVik.Common.Abstractions
{
    /// <summary>
    /// Tells BrivaVik items apart from other elements by the item schema stored on their type. An
    /// element type is read directly, an instance through its type.
    /// </summary>
    public interface IValidationService
    {
        /// <summary>
        /// True when the element carries a BrivaVik item schema.
        /// </summary>
        bool IsBrivaVikItem(Element element);

        /// <summary>
        /// True when the element carries a BrivaVik item schema that passes the predicate.
        /// </summary>
        bool IsBrivaVikItem(Element element, Func<BrivaVikItemSchema, bool> predicate);

        bool IsBrivaVikPlate(Element element);

        bool IsBrivaVikWiringAccessory(Element element);

        /// <summary>
        /// The element's item schema, or null when it has none.
        /// </summary>
        BrivaVikItemSchema? TryGetBrivaVikItemSchema(Element element);

        /// <summary>
        /// The elements that carry a BrivaVik item schema, in their given order.
        /// </summary>
        IEnumerable<Element> GetBrivaVikItems(IEnumerable<Element> elements);
    }
}
