/*
 * Builds an editable tree for a view template in which each node is either an item node (null
 * folder name) or a folder node, holding item indexes, selectable custom loads and optional
 * sorting. Fill loads a TemplateItemBase into the tree recursively, and GenerateTemplateItem walks
 * the tree back into a TemplateItem with its folders. Changes in indexes, custom loads, sorting
 * and child folders are forwarded to this node's Changed, so the root reports edits made anywhere
 * below it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using Quest.Schema.Common.Interfaces.Compare;
using Quest.Schema.Common.Interfaces.SyncObjects;
using Quest.Schema.Common.Interfaces.Tree.Groups;
using Quest.Shared.Collections;
using Quest.Shared.Collections.ChangeControl;
using Quest.Shared.Dictionary;

namespace Quest.Schema.Common.Interfaces.Viewer.Template.Editor
{
	public sealed class TemplateEditNode : IChangeable
	{
		/// <summary>
		/// Событие возникающее при изменении
		/// </summary>
		public event EventHandler Changed;

		private void OnChanged()
		{
			EventHandler handler = Changed;
			if (handler != null) handler(this, EventArgs.Empty);
		}

		private readonly IViewEditType m_type;
		private bool m_hasSubTemplateItems;
		/// <summary>
		/// Null marks an item node; any non-null value, including an empty string, marks a folder.
		/// </summary>
		private string m_folderName;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly LinkedList<TemplateEditNode> m_nodes;
		private readonly ChangeControlItemList<ItemsIndexEdit> m_indexes;
		private readonly ChangeControlItemList<CustomLoadEdit> m_customLoads;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private bool m_useCustomSorting;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private SortDescription m_sorting;

		public TemplateEditNode(IViewEditType type)
			: this(type, null)
		{			
		}

		/// <summary>
		/// Private, so only AddFolder creates folder nodes; the public constructor passes null and
		/// so always creates an item node.
		/// </summary>
		private TemplateEditNode(IViewEditType type, string folderName)
		{
			if (type == null) throw new ArgumentNullException("type");
			
			m_type = type;
			m_folderName = folderName;
			
			m_nodes = new LinkedList<TemplateEditNode>();

			m_indexes = new ChangeControlItemList<ItemsIndexEdit>();
			// Creates one unselected CustomLoadEdit for each load the type supports.
			m_customLoads = new ChangeControlItemList<CustomLoadEdit>(new List<CustomLoadEdit>(m_type.CustomLoads.Count));
			foreach (ViewSupportedLoad load in m_type.CustomLoads)
				m_customLoads.Add(new CustomLoadEdit(load));
			
			m_indexes.Changed += list_Changed;
			m_customLoads.Changed += list_Changed;

			Sorting = new SortDescription();
		}

		public SortDescription Sorting
		{
			[DebuggerStepThrough] get { return m_sorting; }
			private set
			{
				// Unhooks the previous description so a replaced one no longer raises this node's
				// Changed; null is replaced by a fresh empty description.
				if (m_sorting != null) m_sorting.PropertyChanged -= sorting_PropertyChanged;
				m_sorting = value ?? new SortDescription();
				m_sorting.PropertyChanged += sorting_PropertyChanged;
			}
		}

		public string FolderName
		{
			[DebuggerStepThrough] get { return m_folderName; }
			[DebuggerStepThrough]
			set
			{
				// Item nodes cannot be renamed. For folders, null becomes an empty string so that
				// the node stays a folder.
				if (m_folderName == null)
					throw new ApplicationException("Can not change folder name for item");
				m_folderName = value ?? string.Empty;
				OnChanged();
			}
		}

		public ICollection<TemplateEditNode> Nodes
		{
			[DebuggerStepThrough] get { return m_nodes; }
		}

		public IViewEditType Type
		{
			[DebuggerStepThrough] get { return m_type; }
		}

		public IList<ItemsIndexEdit> Indexes
		{
			[DebuggerStepThrough] get { return m_indexes; }
		}

		public IList<CustomLoadEdit> CustomLoads
		{
			[DebuggerStepThrough] get { return m_customLoads; }
		}

		public int Index
		{
			[DebuggerStepThrough] get { return IsFolder ? 0 : Type.Index; }
		}

		public bool IsFolder
		{
			[DebuggerStepThrough] get { return m_folderName != null; }
		}

		public bool HasSubTemplateItems
		{
			[DebuggerStepThrough] get { return m_hasSubTemplateItems; }
		}

		public bool HasItemsIndexes
		{
			[DebuggerStepThrough] get { return Indexes.Count != 0; }
		}

		public bool HasFolders
		{
			[DebuggerStepThrough] get { return !Enumerable.IsEmpty(GetFolders()); }
		}

		public bool HasCustomLoads
		{
			[DebuggerStepThrough]
			get
			{
				foreach (CustomLoadEdit item in m_customLoads)
					if (item.Selected)
						return true;
				return false;
			}
		}

		public bool UseCustomSorting
		{
			[DebuggerStepThrough] get { return m_useCustomSorting; }
			[DebuggerStepThrough]
			set
			{
				if (m_useCustomSorting != value)
				{
					m_useCustomSorting = value;
					OnChanged();
				}
			}
		}

		public bool IsEmpty
		{
			// A node is empty only when it has no item indexes, no folders and no selected custom
			// loads; sub-items added by AddItem do not count.
			[DebuggerStepThrough] get { return !(HasItemsIndexes | HasFolders | HasCustomLoads); }
		}

		/// <summary>
		/// Folders from item are appended after any existing nodes, while indexes are replaced and
		/// every custom load selection is reset from item.
		/// </summary>
		public void Fill(TemplateItemBase item)
		{
			if (item == null) throw new ArgumentNullException("item");

			foreach (TemplateFolder folder in item.Folders)
			{
				TemplateEditNode newFolder = AddFolder(folder.Name);
				newFolder.Fill(folder);
			}

			m_indexes.Clear();
			m_indexes.AddRange(FillItemIndexes(Type, item.ItemsIndexes));

			foreach (CustomLoadEdit load in m_customLoads)
				load.Selected = item.CustomLoads.Contains(load.Load.Index);

			// Set on the field, so no Changed is raised for it; the Sorting setter then moves the
			// PropertyChanged subscription to the new description.
			m_useCustomSorting = item.HasSorting;
			Sorting = item.Sorting ?? new SortDescription();
		}

		/// <summary>
		/// Converts stored entries into edit entries, dropping groups the type does not support and
		/// type indexes missing from the group's AllSupportedIndexes. A group-only entry becomes
		/// one edit with index 0. Example: group 3 with type indexes {5, 9}, where only 9 is
		/// supported, yields one edit (3, 9).
		/// </summary>
		private static List<ItemsIndexEdit> FillItemIndexes(IViewEditType type, ICollection<ItemsIndex> items)
		{
			List<ItemsIndexEdit> newIndexes = new List<ItemsIndexEdit>();

			foreach (ItemsIndex index in items)
			{
				ViewSupportedGroup supportedGroup;
				if (type.SupportedGroups.TryGetValue(index.Group, out supportedGroup))
				{
					if (index.IsOnlyGroup)
						newIndexes.Add(new ItemsIndexEdit(index.Group, 0));
					else
						foreach (int typeIndex in index.TypeIndexes)
							if (supportedGroup.AllSupportedIndexes.Contains(typeIndex))
							{
								ItemsIndexEdit newItemIndex = new ItemsIndexEdit(index.Group, typeIndex);
								newIndexes.Add(newItemIndex);
								// With sub-indexes, only the first supported type index is kept:
								// its children are resolved against that type's own edit type and
								// the loop stops. If the set has no edit type for it, the entry is
								// removed again, leaving nothing for this group.
								if (index.HasSubItemIndexes)
								{
									// Пытаемся разобрать дочерние элементы только для первого типа группы, так как на данный момент группа это только определенный тип и его подтипы
									IViewEditType editType;
									if (type.Set.TryGetViewEditType(typeIndex, out editType))
									{
										newItemIndex.SubItemIndexes.AddRange(FillItemIndexes(editType, index.SubItemIndexes));
										break;
									}
									newIndexes.Remove(newItemIndex);
									break;
								}
							}
				}
			}

			return newIndexes;
		}

		public TemplateEditNode AddItem(TemplateEditNode item)
		{
			if (item == null) throw new ArgumentNullException("item");
			if (item.IsFolder) throw new ArgumentException("Can not add folder edit node by this method. Use AddFolder method instead.", "item");
			// Sub-items go to the front and folders to the back; unlike AddFolder, this neither
			// raises Changed nor subscribes to the item.
			m_nodes.AddFirst(item);
			m_hasSubTemplateItems = true;
			return item;
		}

		public TemplateEditNode AddFolder(string name)
		{
			if (name == null) throw new ArgumentNullException("name");
			
			TemplateEditNode folder = new TemplateEditNode(Type, name);
			// Subscribing makes edits inside the folder, at any depth, raise this node's Changed.
			folder.Changed += list_Changed;
			m_nodes.AddLast(folder);
			OnChanged();

			return folder;
		}

		public TemplateItem GenerateTemplateItem()
		{
			// Only an item node accepts a null parent, so this must be called on a root item node;
			// on a folder it throws ArgumentNullException.
			return (TemplateItem)GenerateTemplateItem(null);
		}

		public IEnumerable<TemplateEditNode> GetItems()
		{
			foreach (TemplateEditNode node in m_nodes)
				if (!node.IsFolder)
					yield return node;
		}

		public IEnumerable<TemplateEditNode> GetFolders()
		{
			foreach (TemplateEditNode node in m_nodes)
				if (node.IsFolder)
					yield return node;
		}

		private void list_Changed(object sender, EventArgs e)
		{
			OnChanged();
		}

		private void sorting_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			OnChanged();
		}

		/// <summary>
		/// Folders write into parent through parent.AddFolder, and item nodes start a new
		/// TemplateItem; child folders are then generated recursively into it, while sub-items are
		/// not written.
		/// </summary>
		private TemplateItemBase GenerateTemplateItem(TemplateItemBase parent)
		{
			TemplateItemBase item;
			if (IsFolder)
			{
				if (parent == null) throw new ArgumentNullException("parent");
				item = parent.AddFolder(FolderName);
			}
			else
			{
				if (parent != null) throw new ArgumentException("Parent must be null", "parent");
				item = new TemplateItem(Type.Index);
			}

			foreach (TemplateEditNode subEditItem in GetFolders())
				subEditItem.GenerateTemplateItem(item);

			item.ItemsIndexes = GetItemIndexes(m_indexes);

			List<int> customLoadIndexes = new List<int>(m_customLoads.Count);
			foreach (CustomLoadEdit customLoad in m_customLoads)
				if (customLoad.Selected)
					customLoadIndexes.Add(customLoad.Load.Index);
			item.CustomLoads = customLoadIndexes;

			// Sorting is written only when custom sorting is on; otherwise null is written, though
			// the node keeps its description.
			item.Sorting = UseCustomSorting ? Sorting : null;

			return item;
		}

		/// <summary>
		/// Each entry with children becomes its own ItemsIndex with one type index. Entries without
		/// children are merged into one ItemsIndex per group, and index 0 contributes only the
		/// group. Example: (2,7), (2,0), (2,8) give one group 2 entry with types 7 and 8, appended
		/// after the entries with children.
		/// </summary>
		private static List<ItemsIndex> GetItemIndexes(IEnumerable<ItemsIndexEdit> editIndexes)
		{
			List<ItemsIndex> indexes = new List<ItemsIndex>();
			Dictionary<short, ItemsIndex> classlessItemsIndexes = new Dictionary<short, ItemsIndex>();

			foreach (ItemsIndexEdit editIndex in editIndexes)
			{
				ItemsIndex itemIndex;

				if (editIndex.HasSubItemIndexes)
				{
					itemIndex = new ItemsIndex(editIndex.Group);
					itemIndex.AddTypeIndex(editIndex.Index);
					itemIndex.SubItemIndexes = GetItemIndexes(editIndex.SubItemIndexes);
					indexes.Add(itemIndex);
				}
				else
				{
					if (!classlessItemsIndexes.TryGetValue(editIndex.Group, out itemIndex))
					{
						itemIndex = new ItemsIndex(editIndex.Group);
						classlessItemsIndexes.Add(editIndex.Group, itemIndex);
					}

					// Не включаем, если это определение выбора произвольного свойства у класса
					if (editIndex.Index != 0)
						itemIndex.AddTypeIndex(editIndex.Index);
				}
			}

			indexes.AddRange(classlessItemsIndexes.Values);

			return indexes;
		}
	}
}
