using Quest.Schema.Common.Interfaces.Actions;
using Quest.Schema.Common.Interfaces.OnionMechanism;

namespace Quest.Schema.Common.Interfaces.Scripting
{
	/// <summary>
	/// A generated script with the span of each item's text in it, by the item's key.
	/// </summary>
	public interface IScriptContainer<T> : IDictionaryContainer<T, ScriptLocation>
	{
		/// <summary>
		/// The whole script.
		/// </summary>
		ScriptTextStorage Script { get; }
	}
}
