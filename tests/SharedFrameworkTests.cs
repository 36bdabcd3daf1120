using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.IO;
using Quest.Schema.Common.Interfaces.Tree.Search;
using Quest.Schema.MSSQL.Interfaces;
using Quest.Shared;
using Quest.Shared.Collections;
using Quest.Shared.Memorizing;
using Quest.Shared.Serialization;
using Quest.Shared.Utils;
using Xunit;
using static Quest.Schema.Common.Interfaces.Tests.Serialized;

namespace Quest.Schema.Common.Interfaces.Tests
{
	public class SharedFrameworkTests
	{
		private enum SignedKinds : short { Low = -2, High = 300 }

		[SerializableFormatter(typeof(Formatter))]
		private class BaseItem
		{
			private sealed class Formatter : ClassFormatter<BaseItem>
			{
				protected override void SerializeNotNullTo(BaseItem value, BinaryWriter writer) { }

				protected override BaseItem DeserializeNotNullFrom(BinaryReader reader) => new BaseItem();
			}
		}

		private sealed class DerivedItem : BaseItem { }

		private sealed class UnregisteredService : GlobalService { }

		private abstract class PlatformService : GlobalService { }

		private sealed class ConcretePlatformService : PlatformService { }

		[Fact]
		public void Formatters_RoundTripBuiltInKinds()
		{
			Assert.Null(RoundTrip<string>(null));
			Assert.Equal(SignedKinds.Low, RoundTrip(SignedKinds.Low));
			Assert.Equal(SignedKinds.High, RoundTrip(SignedKinds.High));
			Assert.Null(RoundTrip<int?>(null));
			Assert.Equal(-5, RoundTrip<int?>(-5));
			Assert.Equal(new List<string> { "a", null }, RoundTrip(new List<string> { "a", null }));
			Assert.Null(RoundTrip<List<int>>(null));
			var dictionary = RoundTrip(new Dictionary<int, string> { { 1, "x" }, { 2, null } });
			Assert.Equal("x", dictionary[1]);
			Assert.Null(dictionary[2]);
			Assert.Equal(new[] { ProviderPlatforms.MSSQL, ProviderPlatforms.All }, RoundTrip(new[] { ProviderPlatforms.MSSQL, ProviderPlatforms.All }));
			Assert.Equal(new Version(1, 2, 3), RoundTrip(new Version(1, 2, 3)));
		}

		[Fact]
		public void Formatters_OpenGenericNestedFormatterIsClosedOverTypeArguments()
		{
			var levels = RoundTrip(new List<SearchLevel<string>> { new SearchLevel<string>("dbo", 7), null });
			Assert.Equal(new SearchLevel<string>("dbo", 7), levels[0]);
			Assert.Null(levels[1]);
		}

		[Fact]
		public void Formatters_BaseFormatterOfAnotherTypeIsNotInherited()
		{
			Formatter<DerivedItem> derived;
			Assert.NotNull(Formatters.GetFormatter<BaseItem>());
			Assert.False(Formatters.TryGetFormatter(out derived));
			Assert.Throws<ApplicationException>(() => Formatters.GetFormatter<DerivedItem>());
		}

		[Fact]
		public void MultiNumberFormatter_RoundTripsNullAndEveryKind()
		{
			Formatter<object> formatter = ObjPropertyFormatters.MultiNumber;
			Assert.Null(RoundTrip(formatter, null));
			foreach (object value in new object[] { (byte)3, (short)-4, 5, 6L, 7.25m })
				Assert.Equal(value, RoundTrip(formatter, value));
			var sqlDecimal = (SqlDecimal)RoundTrip(formatter, SqlDecimal.ConvertToPrecScale(new SqlDecimal(-12.345m), 20, 6));
			Assert.Equal(20, sqlDecimal.Precision);
			Assert.Equal(6, sqlDecimal.Scale);
			Assert.Equal(-12.345m, sqlDecimal.Value);
			Assert.True(((SqlDecimal)RoundTrip(formatter, SqlDecimal.Null)).IsNull);
		}

		[Fact]
		public void GlobalServices_ResolvePerPlatformAndThrowNamingServiceAndPlatform()
		{
			var service = new ConcretePlatformService();
			GlobalServices.Register(ProviderPlatforms.MSSQL, service);
			Assert.Same(service, GlobalServices.Get<PlatformService>(ProviderPlatforms.MSSQL));
			Assert.Throws<ApplicationException>(() => GlobalServices.Get<PlatformService>(ProviderPlatforms.All));
			var e = Assert.Throws<ApplicationException>(() => GlobalServices.Get<UnregisteredService>(ProviderPlatforms.MSSQL));
			Assert.Contains(nameof(UnregisteredService), e.Message);
			Assert.Contains(nameof(ProviderPlatforms.MSSQL), e.Message);
		}

		[Fact]
		public void ObjectCache_CreatesOnGetValueOnlyAndEnumeratesValues()
		{
			int created = 0;
			var cache = new ObjectCache<int, List<int>>(key => { created++; return new List<int> { key }; });
			Assert.Null(cache.TryGetValue(1));
			Assert.Same(cache.GetValue(1), cache.GetValue(1));
			cache.GetValue(2);
			Assert.Equal(2, created);
			Assert.Equal(new[] { 1, 2 }, System.Linq.Enumerable.SelectMany(cache, list => list));
			((MemorizableObject)cache).Clear();
			Assert.False(cache.ContainsKey(1));
		}

		[Theory]
		[InlineData(0, 2)]
		[InlineData(1324, 1327)]
		[InlineData(2647, 2647)]
		public void HashHelpers_GetPrimeGivesSmallestPrimeNotBelow(int min, int expected)
		{
			Assert.Equal(expected, HashHelpers.GetPrime(min));
		}

		[Fact]
		public void LargeDictionary_SizesArePrimesAroundHalfOfMaximum()
		{
			Assert.Equal(2647, LargeDictionary.MAX_DICTIONARY_SIZE);
			Assert.Equal(1323, LargeDictionary.HALF_MAX_DICTIONARY_SIZE);
			Assert.Equal(1321, LargeDictionary.PRIME_BELOW_HALF_MAX_DICTIONARY_SIZE);
			Assert.Equal(1327, LargeDictionary.PRIME_ABOVE_HALF_MAX_DICTIONARY_SIZE);
		}

		[Fact]
		public void StreamHelper_CopiesExactLengthFromCurrentPosition()
		{
			var source = new MemoryStream(new byte[] { 1, 2, 3, 4, 5 }) { Position = 1 };
			var destination = new MemoryStream();
			StreamHelper.StreamToStreamAppend(source, destination, 2);
			Assert.Equal(new byte[] { 2, 3 }, destination.ToArray());
			StreamHelper.StreamToStreamAppend(source, destination);
			Assert.Equal(new byte[] { 2, 3, 4, 5 }, destination.ToArray());
			Assert.Throws<EndOfStreamException>(() => StreamHelper.StreamToStreamAppend(source, destination, 1));
		}
	}
}
