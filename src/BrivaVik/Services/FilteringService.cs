using Autodesk.Revit.DB;
using FennoLio.Abstractions;
using BrivaVik.Common.Schemas;
using System;
using System.Collections.Generic;
using System.Linq;

namespace BrivaVik.Services
{
    /// <summary>
    /// Reads the BrivaVik item schema of elements and filters elements by it. The schema is saved
    /// on the element type when the type is loaded, so an instance is read through its type.
    /// </summary>
    public class FilteringService
    {
        private readonly IRevitJsonStorage<BrivaVikItemSchema> _storage;

        public FilteringService(IRevitJsonStorage<BrivaVikItemSchema> storage)
        {
            _storage = storage;
        }

        /// <summary>
        /// Null when the element, or the type of an instance, holds no schema, and for an instance
        /// without a type.
        /// </summary>
        public BrivaVikItemSchema? TryGetSchema(Element element)
        {
            if (element is null)
            {
                return null;
            }

            Element? holder = element is ElementType ? element : element.Document.GetElement(element.GetTypeId());
            return holder is null ? null : _storage.Load(holder);
        }

        /// <summary>
        /// Keeps the elements whose schema passes the predicate, in their given order.
        /// </summary>
        public IEnumerable<Element> Filter(IEnumerable<Element> elements, Func<BrivaVikItemSchema, bool> predicate)
        {
            return elements.Where(e => TryGetSchema(e) is BrivaVikItemSchema schema && predicate(schema));
        }
    }
}
