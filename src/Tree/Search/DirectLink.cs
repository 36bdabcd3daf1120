/*
 * Pairs a link id with a type index, giving the pair value equality and a fixed binary form. The
 * strong type index masks the type index so links can be matched more coarsely.
 */
using System;
using System.Diagnostics;
using System.IO;
using Quest.Shared.Serialization;

namespace Quest.Schema.Common.Interfaces.Tree.Search
{
	[Serializable]
	[SerializableFormatter(typeof(Formatter))]
	public struct DirectLink
	{
		private sealed class Formatter : Formatter<DirectLink>
		{
			/// <summary>
			/// Writes LinkId, then TypeIndex, as two 32-bit integers. DeserializeFrom must read
			/// them back in the same order.
			/// </summary>
			public override void SerializeTo(DirectLink value, BinaryWriter writer)
			{
				writer.Write(value.LinkId);
				writer.Write(value.TypeIndex);
			}

			public override DirectLink DeserializeFrom(BinaryReader reader)
			{
				int linkId = reader.ReadInt32();
				int typeIndex = reader.ReadInt32();
				return new DirectLink(linkId, typeIndex);
			}
		}

		public static readonly DirectLink Empty;

		public static bool operator ==(DirectLink left, DirectLink right)
		{
			return left.Equals(right);
		}

		public static bool operator !=(DirectLink left, DirectLink right)
		{
			return !left.Equals(right);
		}

		public DirectLink(int linkId, int typeIndex)
			: this()
		{
			LinkId = linkId;
			TypeIndex = typeIndex;
		}

		public int LinkId { get; private set; }

		public int TypeIndex { get; private set; }

		public int StrongTypeIndex
		{
			[DebuggerStepThrough]
			get
			{
				// Clears the low 14 bits and the sign bit. For example, a type index of 0xC005
				// gives 0xC000.
				return TypeIndex & 0x7FFFC000;
			}
		}

		public bool Equals(DirectLink other)
		{
			return LinkId == other.LinkId && TypeIndex == other.TypeIndex;
		}

		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}

			return obj is DirectLink && Equals((DirectLink)obj);
		}

		public override int GetHashCode()
		{
			// Uses LinkId alone, so links that differ only in TypeIndex share a hash code but
			// still compare unequal.
			return LinkId;
		}
	}
}
