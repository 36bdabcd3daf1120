using System;
using System.Collections.Generic;

namespace Quest.Shared.Utils
{
	/// <summary>
	/// Enum helpers.
	/// </summary>
	public static class EnumHelper
	{
		/// <summary>
		/// Declared values of the enum in ascending order, without the excluded ones.
		/// </summary>
		public static TEnum[] GetValues<TEnum>(params TEnum[] excluded)
			where TEnum : struct, Enum
		{
			List<TEnum> values = new List<TEnum>();
			foreach (TEnum value in Enum.GetValues<TEnum>())
			{
				if (excluded == null || Array.IndexOf(excluded, value) < 0)
					values.Add(value);
			}
			return values.ToArray();
		}
	}
}
