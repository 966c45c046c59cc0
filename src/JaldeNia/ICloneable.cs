using System;

namespace JaldeNia {
    /// <summary>
    /// Provides a typesafe interface for the <see cref="ICloneable"/> interface
    /// </summary>
    public interface ICloneable<T> : ICloneable {
        /// <summary>
        /// Creates a new object that is a copy of the current instance
        /// </summary>
        /// <returns>
        /// A new object that is a copy of this instance.
        /// </returns>
        new T Clone();
    }
}
