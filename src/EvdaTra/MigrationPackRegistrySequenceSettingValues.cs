using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace EvdaTra
{
    /// <summary>
    /// The values of a registry configuration setting in the way the values of the setting is defined by a migration pack (sequenced setting style)
    /// </summary>
    public class MigrationPackRegistrySequenceSettingValues
    {
        /// <summary>
        /// Creates a new configuration setting of a known type
        /// </summary>
        /// <param name="values">The values of the setting</param>
        public MigrationPackRegistrySequenceSettingValues(IList<object> values)
        {
            // The list is kept by reference, not copied, so later changes by the caller show
            // through; a null list makes ToString throw.
            this.Values = values;
        }

        /// <summary>
        /// The actual values of the setting
        /// </summary>
        public IList<object> Values { get; }

        /// <inheritdoc />
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();

            // The order of the list is the sequence order, and the numbers shown are one-based:
            // three values print as Value 1 through Value 3.
            for (int index = 0; index < this.Values.Count; index++)
            {
                // The separator goes only between entries, so an empty list gives an empty string.
                if (index > 0)
                {
                    builder.Append("; ");
                }

                builder.Append($"Value {index + 1} = '{(this.Values[index] is null ? "NULL" : this.Values[index])}'");
            }

            return builder.ToString();
        }
    }
}
