using System.Collections.Generic;
using System.Diagnostics;

namespace Quest.Shared.Localization
{
	/// <summary>
	/// Localizer that computes the item of each value once, by <see cref="GetLocalizedItem"/>, and
	/// then returns the kept item. A null value is not kept.
	/// </summary>
	public abstract class CachedLocalizer<TIn, TOut> : Localizer<TIn, TOut>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		readonly Dictionary<TIn, TOut> m_cache = new Dictionary<TIn, TOut>();

		public sealed override TOut Localize(TIn value)
		{
			if (value == null)
				return GetLocalizedItem(value);
			TOut item;
			lock (m_cache)
			{
				if (m_cache.TryGetValue(value, out item))
					return item;
			}
			item = GetLocalizedItem(value);
			lock (m_cache)
				m_cache[value] = item;
			return item;
		}

		/// <summary>
		/// Computes the localized item of the value.
		/// </summary>
		protected abstract TOut GetLocalizedItem(TIn value);
	}
}
