/*
 * Carries one reported problem: its code, the Revit element ids involved and optional extra data
 * for display. Metadata, image and group items may each be null.
 */
using Autodesk.Revit.DB;

namespace BrivaVik.Features.Reporting;

    public sealed class OperationError
    {
        public OperationErrorCode Code { get; }
        public IReadOnlyList<ElementId> ElementIds { get; }

        /// <summary>
        /// Looked up with the MetaKeys constants below. A null dictionary means no extra data was
        /// supplied.
        /// </summary>
        public IReadOnlyDictionary<string, string>? Metadata { get; }
        
        public byte[]? Image { get; } 

        /// <summary>
        /// Lets one error stand for several sub-items, each with its own ids, function name and
        /// market reference.
        /// </summary>
        public IReadOnlyList<OperationErrorItem>? GroupItems { get; }

        public static class MetaKeys
        {
            public const string ItemCode = "ItemCode";
            public const string ElementName = "ElementName";
            public const string FunctionName = "FunctionName";
            public const string MarketReference = "MarketReference";
        }

        public OperationError(
            OperationErrorCode code,
            IReadOnlyList<ElementId> elementIds,
            IReadOnlyDictionary<string, string>? metadata = null,
            byte[]? image = null,
            IReadOnlyList<OperationErrorItem>? groupItems = null)
        {
            Code = code;
            ElementIds = elementIds;
            Metadata = metadata;
            Image = image;
            GroupItems = groupItems;
        }
    }
