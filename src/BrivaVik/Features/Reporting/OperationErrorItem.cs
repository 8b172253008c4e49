/*
 * Holds one entry of a grouped error: the element ids it covers, its function name and market
 * reference, and an optional image.
 */
using Autodesk.Revit.DB;

namespace BrivaVik.Features.Reporting;

    public sealed class OperationErrorItem
    {
        public IReadOnlyList<ElementId> ElementIds { get; }
        public string FunctionName { get; }
        public string MarketReference { get; }
        public byte[]? Image { get; }

        public OperationErrorItem(
            IReadOnlyList<ElementId> elementIds,
            string functionName,
            string marketReference, byte[]? image = null)
        {
            ElementIds = elementIds;
            FunctionName = functionName;
            MarketReference = marketReference;
            Image = image;
        }
    }
