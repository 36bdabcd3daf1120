using Quest.Shared;

namespace Quest.Schema.Common.Interfaces.Model
{
	/// <summary>
	/// A live connection to a database that scripts are run on. A platform module supplies it.
	/// </summary>
	public interface IScriptRunner
	{
		/// <summary>
		/// Platform of the database.
		/// </summary>
		ProviderPlatforms Platform { get; }

		/// <summary>
		/// Name of the connection as shown to the user.
		/// </summary>
		string FriendlyName { get; }
	}
}
