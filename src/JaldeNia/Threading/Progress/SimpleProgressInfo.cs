/*
 * Holds a mutable value and total that count as completed once the value reaches the total, with
 * equality over both numbers.
 */
using System;

namespace JaldeNia.Threading.Progress
{
	class SimpleProgressInfo : IProgressInfo, IEquatable<SimpleProgressInfo>
	{
		public SimpleProgressInfo() { }

		public SimpleProgressInfo(int value, int total)
		{
			Value = value;
			Total = total;
		}

		public int Value { get; set; }
		public int Total { get; set; }

		/// <summary>
		/// A total of zero or less counts as completed at once.
		/// </summary>
		public bool IsCompleted { get { return Value >= Total; } }

		public bool Equals(SimpleProgressInfo other)
		{
			if(other == null) { return false; }

			if(ReferenceEquals(this, other)) { return true; }

			return Value == other.Value
				   && Total == other.Total;
		}

		public override bool Equals(object obj)
		{
			if(obj == null) { return false; }

			if(ReferenceEquals(this, obj)) { return true; }

			// An exact type match keeps a subclass instance from being equal to a base instance.
			if(obj.GetType() != this.GetType()) { return false; }

			return Equals((SimpleProgressInfo)obj);
		}

		public override int GetHashCode()
		{
			unchecked
			{
				return (Value * 397) ^ Total;
			}
		}
	}
}
