namespace Quest.Shared
{
	/// <summary>
	/// Database platform that an info, option, message or service belongs to.
	/// </summary>
	public enum ProviderPlatforms : byte
	{
		/// <summary>
		/// Not bound to any platform.
		/// </summary>
		PlatformIndependent = 0,
		/// <summary>
		/// Common to all platforms.
		/// </summary>
		All = 1,
		/// <summary>
		/// Microsoft SQL Server.
		/// </summary>
		MSSQL = 2,
	}
}
