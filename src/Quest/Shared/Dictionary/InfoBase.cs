using System;
using System.Diagnostics;

namespace Quest.Shared.Dictionary
{
	/// <summary>
	/// Entry of an <see cref="InfoDictionaryBase{TIndex,TInfo}"/>; constructing an entry adds it to
	/// the dictionary given, if any. The first name is the entry's name.
	/// </summary>
	public abstract class InfoBase<TIndex, TInfo> : NamedIndex<TIndex>
		where TIndex : IEquatable<TIndex>, IComparable<TIndex>
		where TInfo : InfoBase<TIndex, TInfo>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		readonly InfoDictionaryBase<TIndex, TInfo> m_dictionary;

		protected InfoBase(TIndex index, InfoDictionaryBase<TIndex, TInfo> dictionary, params string[] names)
			: base(index, names != null && names.Length > 0 ? names[0] : null)
		{
			m_dictionary = dictionary;
			if (dictionary != null)
				dictionary.Add((TInfo)this);
		}

		/// <summary>
		/// Dictionary the entry was created in; null when it was created without one.
		/// </summary>
		public InfoDictionaryBase<TIndex, TInfo> Dictionary
		{
			[DebuggerStepThrough]
			get { return m_dictionary; }
		}
	}
}
