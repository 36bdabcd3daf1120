/*
 * Base class that creates the type, compare-status and sync-status filters during construction.
 * Each filter is registered under a byte index and a name in a shared
 * TreeViewFilterInfoDictionary. Each one is also given a function that lists its possible values
 * for a tree set.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Quest.Schema.Common.Interfaces.Compare;
using Quest.Schema.Common.Interfaces.SyncObjects;
using Quest.Schema.Common.Interfaces.Viewer.Template.Editor;
using Quest.Shared.Dictionary;

namespace Quest.Schema.Common.Interfaces.Viewer.Template.Filters
{
	public abstract class TreeViewFilters
	{
		private TreeViewFilterInfo<int> m_typeFilter;
		private TreeViewFilterInfo<CompareStatuses> m_compareStatusFilter;
		private TreeViewFilterInfo<SyncStatuses> m_syncStatusFilter;
		private readonly TreeViewFilterInfoDictionary m_dictionary;

		protected TreeViewFilters()
		{
			// The dictionary must exist before Fill runs, since GetInfo passes it to every filter.
			// Fill is virtual and called from the base constructor, so an override runs before the
			// derived constructor's body.
			m_dictionary = new TreeViewFilterInfoDictionary();
			Fill();
		}

		public TreeViewFilterInfo<int> TypeFilter
		{
			[DebuggerStepThrough] get { return m_typeFilter; }
		}

		public TreeViewFilterInfo<CompareStatuses> CompareStatusFilter
		{
			[DebuggerStepThrough] get { return m_compareStatusFilter; }
		}

		public TreeViewFilterInfo<SyncStatuses> SyncStatusFilter
		{
			[DebuggerStepThrough] get { return m_syncStatusFilter; }
		}

		public TreeViewFilterInfoDictionary Dictionary
		{
			[DebuggerStepThrough] get { return m_dictionary; }
		}

		protected virtual void Fill()
		{
			m_typeFilter = GetInfo<int>(1, "TypeFilter", set => set.ViewTypes.Select(i => i.Index).ToList());
			m_compareStatusFilter = GetInfo(2, "CompareStatusFilter", treeSet => new List<CompareStatuses>
			{
				CompareStatuses.Normal,
				CompareStatuses.DifferenceExists,
				CompareStatuses.DependencyDifferenceExists,
				CompareStatuses.Resolved,
				CompareStatuses.Undefined,
				CompareStatuses.ShouldBeNeitherSynchronized
			});
			m_syncStatusFilter = GetInfo(3, "SyncStatusFilter", treeSet => new List<SyncStatuses>
			{
				SyncStatuses.Synchronized,
				SyncStatuses.NotSynchronized
			});
		}

		/// <summary>
		/// Protected, so an overriding Fill can create further filters bound to the same
		/// dictionary.
		/// </summary>
		protected TreeViewFilterInfo<T> GetInfo<T>(byte index, string name, Func<IViewEditTreeSet, List<T>> getItems)
		{
			return new TreeViewFilterInfo<T>(index, Dictionary, name, getItems);
		}
	}
}
