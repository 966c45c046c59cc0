namespace JaldeNia.Version
{
	/// <summary>
	/// When to check for updates again.
	/// </summary>
	public enum VersionCheckInterval
	{
		Day,
		Week,
		Month,
		DoNotCheck,
	}
}
