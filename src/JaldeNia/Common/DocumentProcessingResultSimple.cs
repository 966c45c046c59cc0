using System;
using System.Collections.Generic;

namespace JaldeNia.Common
{
    /// <summary>
    /// A simple implementation of IDocumentProcessingResult.
    /// </summary>
    public class DocumentProcessingResultSimple : IDocumentProcessingResult
    {
        private DocumentProcessingStatus _status;
        private string _detailedInformation;
        private int _affectedCount;
        private List<string> _warnings;

        /// <summary>
        /// Unavailable to callers, so every instance passes through the validating setters.
        /// </summary>
        private DocumentProcessingResultSimple()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="status">The result of processing the data.</param>
        /// <param name="affectedCount">The count of items affected by processing the data.</param>
        /// <param name="detailedInfo">Anything else that is relevant to the resultant processing.</param>
        public DocumentProcessingResultSimple(DocumentProcessingStatus status, int affectedCount, string detailedInfo = "")
        {
            Status = status;
            AffectedCount = affectedCount;
            DetailedInformation = detailedInfo;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="status">The result of processing the data.</param>
        /// <param name="affectedCount">The count of items affected by processing the data.</param>
        /// <param name="detailedInfo">Anything else that is relevant to the resultant processing.</param>
        /// <param name="warnings">List of warnings encountered during processing.</param>
        public DocumentProcessingResultSimple(DocumentProcessingStatus status, int affectedCount, string detailedInfo = "", List<string> warnings = null) : this(status, affectedCount, detailedInfo)
        {
            Warnings = warnings;
        }

        /// <summary>
        /// A value indicating if errors occurred during the processing of the data.
        /// </summary>
        public DocumentProcessingStatus Status
        {
            get
            {
                return _status;
            }
            private set
            {
                // Rejects any value not declared in the enum, such as a cast integer. The
                // constructor then throws ArgumentOutOfRangeException.
                if (!Enum.IsDefined(typeof(DocumentProcessingStatus), value))
                {
                    throw new ArgumentOutOfRangeException(nameof(value));
                }

                _status = value;
            }
        }

        /// <summary>
        /// Anything else that is relevant to the resultant processing e.g. an error message.
        /// </summary>
        public string DetailedInformation
        {
            get
            {
                // A null passed to the constructor reads back as an empty string.
                return _detailedInformation ?? String.Empty;
            }
            private set
            {
                _detailedInformation = value;
            }
        }

        /// <summary>
        /// The count of items affected by processing the data.
        /// </summary>
        public int AffectedCount
        {
            get
            {
                return _affectedCount;
            }
            private set
            {
                // Zero is allowed; a negative count makes the constructor throw.
                if (value < 0)
                {
                    throw new ArgumentOutOfRangeException(nameof(value));
                }

                _affectedCount = value;
            }
        }

        /// <summary>
        /// Warnings encountered during processing of the data.
        /// </summary>
        public List<string> Warnings
        {
            get
            {
                // With no list set, each read returns a fresh empty list, so items added to it are
                // lost. A list that was set is returned as the same instance.
                return _warnings ?? new List<string>();
            }
            set
            {
                _warnings = value;
            }
        }
    }
}
