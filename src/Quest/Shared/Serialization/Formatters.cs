using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace Quest.Shared.Serialization
{
	/// <summary>
	/// Registry of formatters, one per type, created on first request and then reused.
	/// </summary>
	/// <remarks>
	/// Covers bool, short, int, DateTime, string, Version, enums of byte or int (written as their
	/// underlying value), Nullable, one-dimensional arrays, List, Dictionary and every type marked
	/// with <see cref="SerializableFormatterAttribute"/>. The attribute is taken from the type
	/// itself, not from a base type.
	/// </remarks>
	public static class Formatters
	{
		static readonly ConcurrentDictionary<Type, object> ms_formatters = new ConcurrentDictionary<Type, object>();
		/// <summary>
		/// Stands in the cache for a type that has no formatter.
		/// </summary>
		static readonly object ms_none = new object();

		static Formatters()
		{
			Add(new DelegateFormatter<bool>((v, w) => w.Write(v), r => r.ReadBoolean()));
			Add(new DelegateFormatter<short>((v, w) => w.Write(v), r => r.ReadInt16()));
			Add(new DelegateFormatter<int>((v, w) => w.Write(v), r => r.ReadInt32()));
			Add(new DelegateFormatter<DateTime>((v, w) => w.Write(v.ToBinary()), r => DateTime.FromBinary(r.ReadInt64())));
			Add(new StringFormatter());
			Add(new VersionFormatter());
		}

		static void Add<T>(Formatter<T> formatter)
		{
			ms_formatters[typeof(T)] = formatter;
		}

		/// <summary>
		/// Returns the formatter of <typeparamref name="T"/>.
		/// </summary>
		/// <exception cref="ApplicationException">The type has no formatter.</exception>
		public static Formatter<T> GetFormatter<T>()
		{
			Formatter<T> formatter;
			if (!TryGetFormatter<T>(out formatter))
				throw new ApplicationException(string.Format("There is no formatter for type '{0}'.", typeof(T).FullName));
			return formatter;
		}

		/// <summary>
		/// Gets the formatter of <typeparamref name="T"/>; false when the type has none.
		/// </summary>
		public static bool TryGetFormatter<T>(out Formatter<T> formatter)
		{
			object cached = ms_formatters.GetOrAdd(typeof(T), CreateFormatter);
			formatter = cached as Formatter<T>;
			return formatter != null;
		}

		/// <summary>
		/// Returns a formatter of <typeparamref name="TTo"/> that writes and reads values through the
		/// formatter of <typeparamref name="TFrom"/>; the values must be of type TFrom.
		/// </summary>
		public static Formatter<TTo> GetAndConvert<TFrom, TTo>()
		{
			return new ConvertFormatter<TFrom, TTo>(GetFormatter<TFrom>());
		}

		static object CreateFormatter(Type type)
		{
			SerializableFormatterAttribute attribute = type.GetCustomAttribute<SerializableFormatterAttribute>(false);
			if (attribute != null)
				return CreateInstance(CloseFormatterType(attribute.FormatterType, type));
			if (type.IsEnum)
				return CreateInstance(typeof(EnumFormatter<>).MakeGenericType(type));
			if (type.IsSZArray)
				return CreateInstance(typeof(ArrayFormatter<>).MakeGenericType(type.GetElementType()));
			if (type.IsGenericType)
			{
				Type definition = type.GetGenericTypeDefinition();
				if (definition == typeof(Nullable<>))
					return CreateInstance(typeof(NullableFormatter<>).MakeGenericType(type.GetGenericArguments()));
				if (definition == typeof(List<>))
					return CreateInstance(typeof(ListFormatter<>).MakeGenericType(type.GetGenericArguments()));
				if (definition == typeof(Dictionary<,>))
					return CreateInstance(typeof(DictionaryFormatter<,>).MakeGenericType(type.GetGenericArguments()));
			}
			return ms_none;
		}

		static Type CloseFormatterType(Type formatterType, Type type)
		{
			if (!formatterType.IsGenericTypeDefinition)
				return formatterType;
			return formatterType.MakeGenericType(type.GetGenericArguments());
		}

		static object CreateInstance(Type formatterType)
		{
			try
			{
				return Activator.CreateInstance(formatterType, true);
			}
			catch (TargetInvocationException e)
			{
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				throw;
			}
		}

		/// <summary>
		/// Formatter built of a write and a read method.
		/// </summary>
		sealed class DelegateFormatter<T> : Formatter<T>
		{
			readonly Action<T, BinaryWriter> m_write;
			readonly Func<BinaryReader, T> m_read;

			public DelegateFormatter(Action<T, BinaryWriter> write, Func<BinaryReader, T> read)
			{
				m_write = write;
				m_read = read;
			}

			public override void SerializeTo(T value, BinaryWriter writer)
			{
				m_write(value, writer);
			}

			public override T DeserializeFrom(BinaryReader reader)
			{
				return m_read(reader);
			}
		}

		sealed class StringFormatter : ClassFormatter<string>
		{
			protected override void SerializeNotNullTo(string value, BinaryWriter writer)
			{
				writer.Write(value);
			}

			protected override string DeserializeNotNullFrom(BinaryReader reader)
			{
				return reader.ReadString();
			}
		}

		/// <summary>
		/// Writes the four components of a version; the unset ones are written as -1.
		/// </summary>
		sealed class VersionFormatter : ClassFormatter<Version>
		{
			protected override void SerializeNotNullTo(Version value, BinaryWriter writer)
			{
				writer.Write(value.Major);
				writer.Write(value.Minor);
				writer.Write(value.Build);
				writer.Write(value.Revision);
			}

			protected override Version DeserializeNotNullFrom(BinaryReader reader)
			{
				int major = reader.ReadInt32();
				int minor = reader.ReadInt32();
				int build = reader.ReadInt32();
				int revision = reader.ReadInt32();
				if (build < 0)
					return new Version(major, minor);
				if (revision < 0)
					return new Version(major, minor, build);
				return new Version(major, minor, build, revision);
			}
		}

		/// <summary>
		/// Writes an enum value as its underlying byte or int value.
		/// </summary>
		sealed class EnumFormatter<T> : Formatter<T>
			where T : struct, Enum
		{
			static readonly TypeCode ms_typeCode = Type.GetTypeCode(Enum.GetUnderlyingType(typeof(T)));

			public override void SerializeTo(T value, BinaryWriter writer)
			{
				switch (ms_typeCode)
				{
					case TypeCode.Byte: writer.Write(Convert.ToByte(value)); break;
					case TypeCode.Int32: writer.Write(Convert.ToInt32(value)); break;
					default: throw new ApplicationException("Wrong logical branch.");
				}
			}

			public override T DeserializeFrom(BinaryReader reader)
			{
				switch (ms_typeCode)
				{
					case TypeCode.Byte: return (T)Enum.ToObject(typeof(T), reader.ReadByte());
					case TypeCode.Int32: return (T)Enum.ToObject(typeof(T), reader.ReadInt32());
					default: throw new ApplicationException("Wrong logical branch.");
				}
			}
		}

		/// <summary>
		/// Writes whether a value is present, then the value. The value's formatter is looked up on
		/// first use, so formatters of types that contain each other can be created.
		/// </summary>
		sealed class NullableFormatter<T> : Formatter<T?>
			where T : struct
		{
			Formatter<T> m_formatter;

			Formatter<T> ValueFormatter
			{
				get { return m_formatter ?? (m_formatter = GetFormatter<T>()); }
			}

			public override void SerializeTo(T? value, BinaryWriter writer)
			{
				writer.Write(value.HasValue);
				if (value.HasValue)
					ValueFormatter.SerializeTo(value.Value, writer);
			}

			public override T? DeserializeFrom(BinaryReader reader)
			{
				if (!reader.ReadBoolean())
					return null;
				return ValueFormatter.DeserializeFrom(reader);
			}
		}

		/// <summary>
		/// Writes the length (-1 for null), then the items.
		/// </summary>
		sealed class ArrayFormatter<T> : Formatter<T[]>
		{
			Formatter<T> m_formatter;

			Formatter<T> ItemFormatter
			{
				get { return m_formatter ?? (m_formatter = GetFormatter<T>()); }
			}

			public override void SerializeTo(T[] value, BinaryWriter writer)
			{
				if (value == null)
				{
					writer.Write(-1);
					return;
				}
				writer.Write(value.Length);
				foreach (T item in value)
					ItemFormatter.SerializeTo(item, writer);
			}

			public override T[] DeserializeFrom(BinaryReader reader)
			{
				int length = reader.ReadInt32();
				if (length < 0)
					return null;
				T[] result = new T[length];
				for (int i = 0; i < length; i++)
					result[i] = ItemFormatter.DeserializeFrom(reader);
				return result;
			}
		}

		/// <summary>
		/// Writes the count (-1 for null), then the items.
		/// </summary>
		sealed class ListFormatter<T> : Formatter<List<T>>
		{
			Formatter<T> m_formatter;

			Formatter<T> ItemFormatter
			{
				get { return m_formatter ?? (m_formatter = GetFormatter<T>()); }
			}

			public override void SerializeTo(List<T> value, BinaryWriter writer)
			{
				if (value == null)
				{
					writer.Write(-1);
					return;
				}
				writer.Write(value.Count);
				foreach (T item in value)
					ItemFormatter.SerializeTo(item, writer);
			}

			public override List<T> DeserializeFrom(BinaryReader reader)
			{
				int count = reader.ReadInt32();
				if (count < 0)
					return null;
				List<T> result = new List<T>(count);
				for (int i = 0; i < count; i++)
					result.Add(ItemFormatter.DeserializeFrom(reader));
				return result;
			}
		}

		/// <summary>
		/// Writes the count (-1 for null), then each key followed by its value.
		/// </summary>
		sealed class DictionaryFormatter<TKey, TValue> : Formatter<Dictionary<TKey, TValue>>
		{
			Formatter<TKey> m_keyFormatter;
			Formatter<TValue> m_valueFormatter;

			Formatter<TKey> KeyFormatter
			{
				get { return m_keyFormatter ?? (m_keyFormatter = GetFormatter<TKey>()); }
			}

			Formatter<TValue> ValueFormatter
			{
				get { return m_valueFormatter ?? (m_valueFormatter = GetFormatter<TValue>()); }
			}

			public override void SerializeTo(Dictionary<TKey, TValue> value, BinaryWriter writer)
			{
				if (value == null)
				{
					writer.Write(-1);
					return;
				}
				writer.Write(value.Count);
				foreach (KeyValuePair<TKey, TValue> pair in value)
				{
					KeyFormatter.SerializeTo(pair.Key, writer);
					ValueFormatter.SerializeTo(pair.Value, writer);
				}
			}

			public override Dictionary<TKey, TValue> DeserializeFrom(BinaryReader reader)
			{
				int count = reader.ReadInt32();
				if (count < 0)
					return null;
				Dictionary<TKey, TValue> result = new Dictionary<TKey, TValue>(count);
				for (int i = 0; i < count; i++)
				{
					TKey key = KeyFormatter.DeserializeFrom(reader);
					result.Add(key, ValueFormatter.DeserializeFrom(reader));
				}
				return result;
			}
		}

		/// <summary>
		/// Formatter of <typeparamref name="TTo"/> writing through the formatter of <typeparamref name="TFrom"/>.
		/// </summary>
		sealed class ConvertFormatter<TFrom, TTo> : Formatter<TTo>
		{
			readonly Formatter<TFrom> m_formatter;

			public ConvertFormatter(Formatter<TFrom> formatter)
			{
				m_formatter = formatter;
			}

			public override void SerializeTo(TTo value, BinaryWriter writer)
			{
				m_formatter.SerializeTo((TFrom)(object)value, writer);
			}

			public override TTo DeserializeFrom(BinaryReader reader)
			{
				return (TTo)(object)m_formatter.DeserializeFrom(reader);
			}
		}
	}
}
