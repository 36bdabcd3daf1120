using Quest.Schema.Common.Interfaces.Actions;
using Quest.Schema.Common.Interfaces.OnionMechanism;

namespace Quest.Schema.Common.Interfaces.Scripting
{
	/// <summary>
	/// The span of each item's text in a generated script, by the item's key.
	/// </summary>
	public interface IScriptContainer<T> : IDictionaryContainer<T, ScriptLocation>
	{
	}
}
