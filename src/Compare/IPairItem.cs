using Quest.Schema.Common.Interfaces.Viewer;

namespace Quest.Schema.Common.Interfaces.Compare
{
	/// <summary>
	/// Row of a pair model listing: name, compare status, type and the node content behind it.
	/// </summary>
	public interface IPairItem
	{
		/// <summary> Имя объекта </summary>
		string Name { get; }

		/// <summary> Статус сравнения объекта </summary>
		CompareStatuses Status { get; }

		/// <summary> Тип объекта </summary>
		int Type { get; }

		/// <summary> Содержимое узла </summary>
		ViewNodeContent Content { get; }
	}
}
