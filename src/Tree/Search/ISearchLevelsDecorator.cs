using System;

namespace Quest.Schema.Common.Interfaces.Tree.Search
{
	/// <summary>
	/// An object that carries the search path of the tree object it stands for.
	/// </summary>
	public interface ISearchLevelsDecorator<T>
		where T : IEquatable<T>
	{
		SearchLevels<T> Levels { get; }
	}
}
