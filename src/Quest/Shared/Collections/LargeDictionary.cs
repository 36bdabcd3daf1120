/*
 * Derives dictionary entry limits meant to stay under the 85000-byte large-object-heap threshold,
 * using prime sizes.
 */
using System;

namespace Quest.Shared.Collections
{
    public static class LargeDictionary
	{
		private const int LOH_THRESHOLD_IN_BYTES     =  85000;
		/// <summary>
		/// Static fields initialize in textual order, so each limit below needs the one above it to
		/// be set first.
		/// </summary>
		public static readonly int                   MAX_DICTIONARY_SIZE = DetermineMaximumDictionaryEntries();
		public static readonly int                  HALF_MAX_DICTIONARY_SIZE = (int)Math.Floor( MAX_DICTIONARY_SIZE / 2.0 );
		public static readonly int PRIME_BELOW_HALF_MAX_DICTIONARY_SIZE = LowerPrime( HALF_MAX_DICTIONARY_SIZE );
		public static readonly int PRIME_ABOVE_HALF_MAX_DICTIONARY_SIZE = HashHelpers.GetPrime( HALF_MAX_DICTIONARY_SIZE );

		private static int DetermineMaximumDictionaryEntries
		(
		)
		{
			// 85000 × 0.25 / 8 = 2656.25, floored to 2656; the cap is then the largest prime below
			// 2656.
			const double dblMaxN = LOH_THRESHOLD_IN_BYTES * .25 / 8;
			int N = (int)Math.Floor( dblMaxN );
			//returns the largest prime number that is less than N
			return LowerPrime( N );
		}
		private static int LowerPrime(int num)
		{
			// Starts one below num, so num itself is never returned even when prime.
			int nextNum = num - 1;
			while( !HashHelpers.IsPrime( nextNum ) )
				nextNum--;
			return nextNum;
		}
	}
}
