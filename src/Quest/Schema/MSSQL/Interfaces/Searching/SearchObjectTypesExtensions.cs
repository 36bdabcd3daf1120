/*
 * Builds search object-type tables keyed by a type and parent-type pair. The base class creates a
 * type-info dictionary and a standard filter set, then has subclasses fill them through abstract
 * methods. The extension overloads let those fills pass fewer arguments: shorter dictionary
 * overloads chain to the longest one with parent type 0 and SearchObjTypeInfoConfig.None, and set
 * overloads default parent 0 and unchecked.
 */
using System.Collections.Generic;
using Quest.Schema.Common.Interfaces;
using Quest.Schema.Common.Interfaces.Searching;
using Quest.Schema.Common.Interfaces.Declarations;

namespace Quest.Schema.MSSQL.Interfaces.Searching
{
	public abstract class SearchObjectTypesBase
	{
		protected SearchObjectTypesBase
		(
			int filterCount
		)
		{
			// filterCount is only the initial capacity; more entries can still be added.
			m_filterTypes  = new Dictionary<SearchObjType,SearchObjTypeInfo>( filterCount );
			m_standardSet  = new SearchObjTypeFilterSet();
			// FillTypes runs before FillSet, and both run before any derived constructor body, so
			// overrides can rely only on derived field initializers.
			this.FillTypes( this.FilterTypes );
			this.FillSet( this.StandardSet );
		}
		public readonly Dictionary<SearchObjType, SearchObjTypeInfo> m_filterTypes;
		public Dictionary<SearchObjType, SearchObjTypeInfo> FilterTypes
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return m_filterTypes; }
		}
		public readonly SearchObjTypeFilterSet m_standardSet;
		public SearchObjTypeFilterSet StandardSet
		{
			[System.Diagnostics.DebuggerStepThrough]
			get { return m_standardSet; }
		}
		protected abstract void FillSet(SearchObjTypeFilterSet standardSet);
		protected abstract void FillTypes(Dictionary<SearchObjType, SearchObjTypeInfo> dictionary);
	}
	public static class SearchObjectTypesExtensions
	{
		public static void Add<TDvsr>
		(
			this Dictionary<SearchObjType, SearchObjTypeInfo> dictionary,
			int type,
			byte targetTreeLevel,
			Condition<TDvsr> condition
		)
			where
			TDvsr : Divisor
		{
			dictionary.Add( type, targetTreeLevel, SearchObjTypeInfoConfig.None, condition );
		}
		public static void Add<TDvsr>
		(
			this Dictionary<SearchObjType, SearchObjTypeInfo> dictionary,
			int type,
			byte targetTreeLevel,
			SearchObjTypeInfoConfig config,
			Condition<TDvsr> condition
		)
			where
			TDvsr : Divisor
		{
			//parent type is 0 for any search object at the first level of the div (top level)
			dictionary.Add( type, 0, targetTreeLevel, config, condition );
		}
		public static void Add<TDvsr>
		(
			this Dictionary<SearchObjType, SearchObjTypeInfo> dictionary,
			int type,
			int parentType,
			byte targetTreeLevel,
			Condition<TDvsr> condition
		)
			where
			TDvsr : Divisor
		{
			dictionary.Add( type, parentType, targetTreeLevel, SearchObjTypeInfoConfig.None, condition );
		}
		public static void Add<TDvsr>
		(
			this Dictionary<SearchObjType, SearchObjTypeInfo> dictionary,
			int type,
			int parentType,
			byte targetTreeLevel,
			SearchObjTypeInfoConfig config,
			Condition<TDvsr> condition
		)
			where
			TDvsr : Divisor
		{
			// Dictionary.Add throws if a key equal to an existing type and parent pair is added
			// again.
			var key = new SearchObjType( type, parentType );
			dictionary.Add( key, new SearchObjTypeInfo<TDvsr>( key, targetTreeLevel, config, condition ) );
		}

		public static void Add
		(
			this SearchObjTypeFilterSet	set,
			int type
		)
		{
			// For example, set.Add(5) calls Add(5, 0), which calls Add(5, 0, false): a top-level,
			// unchecked filter.
			set.Add( type, 0 );
		}

		public static void Add
		(
			this SearchObjTypeFilterSet	set,
			int type,
			int parentType
		)
		{
			set.Add( type, parentType, false );
		}

		public static void Add
		(
			this SearchObjTypeFilterSet	set,
			int type,
			bool check
		)
		{
			set.Add( type, 0, check );
		}
		public static void Add
		(
			this SearchObjTypeFilterSet set,
			int type,
			int parentType,
			bool check
		)
		{
			// Every filter added is visible; only Checked differs between calls.
			set.Types.Add( 
				new SearchObjTypeFilter( new SearchObjType( type, parentType ) ) { Visible = true, Checked = check } );
		}
	}
}
