/*
 * Represents an immutable span of script text given by a non-negative offset and length. It has
 * value equality, ascending and descending comparers by offset, a binary formatter that writes two
 * Int32 values, and a containment test that uses the inclusive end offset.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Quest.Shared.Serialization;
using Diagnostics = System.Diagnostics;

namespace Quest.Schema.Common.Interfaces.Actions {
    [Serializable]
    [SerializableFormatter(typeof(ScriptLocation.Formatter))]
    public struct ScriptLocation: IEquatable<ScriptLocation> {
        /// <summary>
        /// Orders by Offset alone, so spans with the same offset but different lengths compare as
        /// equal. Because both offsets are never negative, the subtraction cannot overflow.
        /// </summary>
        public sealed class OffsetComparer: Comparer<ScriptLocation> {
            public static readonly IComparer<ScriptLocation>
                Ascending = new OffsetComparer(),
                Descending = Quest.Shared.Collections.Comparers.GetBackwardComparer(Ascending);

            private OffsetComparer() { }

            public override int Compare(ScriptLocation x, ScriptLocation y) {
                return x.Offset - y.Offset;
            }
        }

        public sealed class Formatter: Quest.Shared.Serialization.Formatter<ScriptLocation> {
            public override void SerializeTo(ScriptLocation value, BinaryWriter writer) {
                writer.Write(value.m_offset);
                writer.Write(value.m_length);
            }

            public override ScriptLocation DeserializeFrom(BinaryReader reader) {
                int offset = reader.ReadInt32();
                int length = reader.ReadInt32();
                // Reading goes through the constructor, so a negative offset or length in the
                // stream throws ArgumentException.
                return new ScriptLocation(offset, length);
            }
        }

        /// <summary>
        /// The default struct value: offset 0, length 0.
        /// </summary>
        public static readonly ScriptLocation Empty;

        [Diagnostics.DebuggerBrowsable(Diagnostics.DebuggerBrowsableState.Never)]
        private readonly int m_offset;
        [Diagnostics.DebuggerBrowsable(Diagnostics.DebuggerBrowsableState.Never)]
        private readonly int m_length;

        public ScriptLocation(int offset, int length) {
            if (offset < 0) throw new ArgumentException("Can't be negative.", "offset");
            if (length < 0) throw new ArgumentException("Can't be negative.", "length");
            m_offset = offset;
            m_length = length;
        }

        public int Offset {
            [Diagnostics.DebuggerStepThrough]
            get { return m_offset; }
        }
        public int Length {
            [Diagnostics.DebuggerStepThrough]
            get { return m_length; }
        }
        public int EndOffset {
            // The end is inclusive. (10,3) ends at 12, and a zero-length span (5,0) ends at 4,
            // before its own offset.
            [Diagnostics.DebuggerStepThrough]
            get { return m_offset + m_length - 1; }
        }

        public override string ToString() {
            return string.Format("Offset: {0}, Length: {1}", m_offset, m_length);
        }

        #region Equality
        public bool Equals(ScriptLocation other) {
            return other.m_offset == m_offset && other.m_length == m_length;
        }
        public override bool Equals(object obj) {
            if (obj == null || obj.GetType() != typeof (ScriptLocation)) return false;
            return Equals((ScriptLocation) obj);
        }
        public override int GetHashCode() {
            // Mixes both fields so spans that differ only in length usually get different hashes.
            return m_offset*397 ^ m_length;
        }

        public static bool operator ==(ScriptLocation left, ScriptLocation right) { return left.Equals(right); }
        public static bool operator !=(ScriptLocation left, ScriptLocation right) { return !left.Equals(right); }
        #endregion

        /// <summary>
        /// Needs the inner start at or before this span's inclusive end, so a one-character span
        /// contains itself.
        /// </summary>
        public bool ContainsLocation(ScriptLocation location) {
            // For an outer span (10,5) with end 14, the inner span (12,3) with end 14 is
            // contained, while (12,4) with end 15 and (15,0) are not.
            return Offset <= location.Offset && location.Offset <= EndOffset && location.EndOffset <= EndOffset;
        }
    }
}
