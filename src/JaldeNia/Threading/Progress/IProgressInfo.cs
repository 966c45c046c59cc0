/*
 * Progress state made of a value, a total and completion, plus a generic handler type for change
 * events.
 */
namespace JaldeNia.Threading.Progress
{
	interface IProgressInfo
	{
		int Value { get; set; }
		int Total { get; set; }
		bool IsCompleted { get; }
	}

	delegate void ProgressChangedEventHandler<T>(object sender, T value);
}
