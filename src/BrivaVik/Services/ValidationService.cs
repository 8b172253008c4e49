/*
 * Answers whether an element carries a BrivaVik item schema, and of which category, by delegating
 * every lookup to FilteringService. The predicate checks wrap the element in a one-item list and
 * run it through Filter, so it passes only when a schema is found and the predicate accepts it. A
 * null element, an element without a schema, or an instance whose type holds none answers false.
 */
using Autodesk.Revit.DB;
using BrivaVik.Common.Abstractions;
using BrivaVik.Common.Schemas;
using BrivaVik.Common.ValueObjects;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BrivaVik.Services
{
    /// <summary>
    /// Answers the item checks over the schemas that FilteringService reads, so both agree on where
    /// the schema is found.
    /// </summary>
    public class ValidationService : IValidationService
    {
        private readonly FilteringService _filteringService;

        public ValidationService(FilteringService filteringService)
        {
            _filteringService = filteringService;
        }

        public bool IsBrivaVikItem(Element element)
        {
            return TryGetBrivaVikItemSchema(element) is not null;
        }

        public bool IsBrivaVikItem(Element element, Func<BrivaVikItemSchema, bool> predicate)
        {
            return _filteringService.Filter([element], predicate).Any();
        }

        public bool IsBrivaVikPlate(Element element)
        {
            return IsBrivaVikItem(element, schema => schema.Category == WaCategory.Plate);
        }

        public bool IsBrivaVikWiringAccessory(Element element)
        {
            return IsBrivaVikItem(element, schema => schema.Category == WaCategory.WiringAccessory);
        }

        public BrivaVikItemSchema? TryGetBrivaVikItemSchema(Element element)
        {
            return _filteringService.TryGetSchema(element);
        }

        public IEnumerable<Element> GetBrivaVikItems(IEnumerable<Element> elements)
        {
            // An always-true predicate keeps every element that has a schema, in the given order.
            return _filteringService.Filter(elements, _ => true);
        }
    }
}
