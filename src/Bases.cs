/*
 * Holds shared tree-level byte constants and extension methods that test whether an int contains
 * all the bits of a mask.
 */
namespace Quest.Schema.Common.Interfaces
{
	public abstract class CommonLevels
	{
		protected CommonLevels()
		{
		}
		public const byte None			= 0;
		public const byte Tree			= 1;
	}
	public static class BitWorker
	{
		[System.Diagnostics.DebuggerStepThrough]
		public static bool ContainsBitMask(
			this int value,
			int bitMask
		)
		{
			return ( ( value & bitMask ) == bitMask );
		}
		[System.Diagnostics.DebuggerStepThrough]
		public static bool ContainsBitMask(
			this int value,
			params int[] bitMasks
		)
		{
			// Returns true as soon as any single mask is fully present, so an empty array gives
			// false and a zero mask always matches.
			for( int i = 0, n = bitMasks.Length; i < n; ++i )
				if( ( ( value & bitMasks[i] ) == bitMasks[i] ) )
					return true;
			return false;
		}
	}
}
