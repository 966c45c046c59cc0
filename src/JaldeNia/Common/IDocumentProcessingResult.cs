namespace JaldeNia.Common {
    /// <summary>
    /// Defines the operation result status.
    /// </summary>
    public enum DocumentProcessingStatus {
        /// <summary>
        /// Failure in operation
        /// </summary>
        Failed,
        /// <summary>
        /// Represents a success in operation
        /// </summary>
        Success,
        /// <summary>
        /// Represents a success in operation but still encountered errors
        /// </summary>
        SuccessWithErrors,
        /// <summary>
        /// Represents success in operation with notices having been inferred
        /// </summary>
        SuccessWithNotices,
        /// <summary>
        /// Represents a success in operation without a result. However,
        /// nothing was found
        /// </summary>
        SuccessNothingFound,
        /// <summary>
        /// Represents cancellation of operation
        /// </summary>
        Cancelled
    }

    /// <summary>
    /// Defines indispensable methods for providing a detailed document processing result
    /// </summary>
    /// <remarks>
    /// This has been declared internal and should not be made public since it is boilerplate methodology
    /// for building implementers
    /// </remarks>
    internal interface IDocumentProcessingResult {
        /// <summary>
        /// Gets the status of an AY operation on a document
        /// </summary>
        DocumentProcessingStatus Status { get; }
        /// <summary>
        /// Gets detailed information concerning the outcome of AY operation on a document
        /// </summary>
        string DetailedInformation { get; }
        /// <summary>
        /// Gets the number of affected items on an AY operation on a document
        /// </summary>
        int AffectedCount { get; }
    }
}
