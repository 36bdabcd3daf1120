/*
 * Declares a short-indexed, named info entry that also carries an ItemsIndex, and the named
 * dictionary type it is handed to. The index, dictionary and name go to the base constructor,
 * while the ItemsIndex is kept here and exposed read-only.
 */
using System.Diagnostics;
using Quest.Shared;
using Quest.Shared.Dictionary;
using Quest.Schema.Common.Interfaces;

namespace Quest.Schema.Common.PairModel.Declarations.Types.Common
{
	public class PairCollectionInfo : InfoBase<short, PairCollectionInfo>
	{
		public PairCollectionInfo( 
			short index,
			string name, 
			PairCollectionInfoDictionary dictionary,
			ItemsIndex itemsIndex
		)
			: base( index, dictionary, name )
		{
			m_itemsIndex = itemsIndex;
		}
		[DebuggerBrowsable( DebuggerBrowsableState.Never )]
		private readonly ItemsIndex m_itemsIndex;
		public ItemsIndex ItemsIndex
		{
			[DebuggerStepThrough]
			get { return m_itemsIndex; }
		}
	}

	public sealed class PairCollectionInfoDictionary : InfoDictionaryBase<short, PairCollectionInfo>
	{
		public PairCollectionInfoDictionary( string name )
			: base( name )
		{
		}
	}

}
