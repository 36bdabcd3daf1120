namespace Quest.Schema.Common.Interfaces.Compare
{
	/// <summary>
	/// What an overview counts a pair row by: its compare status and its type.
	/// </summary>
	public interface IPairOverviewItem
	{
		/// <summary> Статус сравнения объекта </summary>
		CompareStatuses Status { get; }

		/// <summary> Тип объекта </summary>
		int Type { get; }
	}
}
