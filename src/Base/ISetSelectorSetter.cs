namespace Quest.Schema.Common.Interfaces.Base
{
	/// <summary>
	/// Fills a set selector: maps an index to its set.
	/// </summary>
	public interface ISetSelectorSetter<TIndex, TSet>
	{
		void Add(TIndex index, TSet set);
	}
}
