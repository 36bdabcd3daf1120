using System;
using Quest.Schema.Common.Interfaces.Model.Pair;
using Quest.Schema.Common.Interfaces.SyncObjects;
using Quest.Schema.Common.Interfaces.Viewer;
using Quest.Schema.Common.Interfaces.Viewer.Template.NameResolver;

namespace Quest.Schema.Common.Interfaces.Compare
{
	/// <summary>
	/// Вспомогательный класс для построения строки: Статус - Имя - Тип
	/// </summary>
	public sealed class PairItem : IPairItem, IPairOverviewItem
	{
			/// <summary> Создает новый <c>PairItem</c> </summary>
			/// <param name="name">Имя</param>
			/// <param name="status">Статус сравнения</param>
			/// <param name="type">Тип объекта</param>
			/// <param name="content">Содержимое узла</param>
			public PairItem(string name, CompareStatuses status, int type, ViewNodeContent content)
			{
					// No arguments are checked, so a null name or content is stored as it is.
					Name = name;
					Status = status;
					Type = type;
					Content = content;
			}
			/// <summary> Имя объекта </summary>
			public string Name { get; private set; }

			/// <summary> Содержимое узла </summary>
			public ViewNodeContent Content { get; private set; }

			/// <summary> Статус сравнения объекта </summary>
			public CompareStatuses Status { get; private set; }

			/// <summary> Тип объекта </summary>
			public int Type { get; private set; }
	}
}
