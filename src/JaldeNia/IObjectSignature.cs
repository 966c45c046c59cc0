namespace JaldeNia {
    /// <summary>
    /// Interface defined to enable obtaining or building signature
    /// of a certain object
    /// </summary>
    internal interface IObjectSignature {
        /// <summary>
        /// Provides and returns the signature of this instance
        /// </summary>
        string GetSignature();
    }
}
