using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Quest.Shared;
using Quest.Shared.Decorators.Values;
using Quest.Shared.Serialization;

namespace Quest.Schema.Common.Interfaces.Options
{
	/// <summary>
	/// Option values of a set of option groups of one platform. An option without a value of its
	/// own reads as the value of an alias that has one, otherwise as its default.
	/// </summary>
	[SerializableFormatter(typeof(Formatter))]
	public sealed class OptionsStorage
	{
		/// <summary>
		/// Writes the platform, the groups, then each option with its value.
		/// </summary>
		private sealed class Formatter : CompatibilityByteClassFormatter<OptionsStorage>
		{
			private readonly Formatter<ProviderPlatforms> m_platformFormatter = Formatters.GetFormatter<ProviderPlatforms>();
			private readonly Formatter<OptionGroupInfo> m_groupFormatter = Formatters.GetFormatter<OptionGroupInfo>();
			private readonly Formatter<OptionInfo> m_optionFormatter = Formatters.GetFormatter<OptionInfo>();

			protected override void ProtectedSerializeTo(OptionsStorage value, BinaryWriter writer)
			{
				m_platformFormatter.SerializeTo(value.m_platform, writer);
				writer.Write(value.m_groups.Count);
				foreach (OptionGroupInfo group in value.m_groups)
				{
					m_groupFormatter.SerializeTo(group, writer);
				}
				writer.Write(value.m_values.Count);
				foreach (KeyValuePair<OptionInfo, IValue> pair in value.m_values)
				{
					m_optionFormatter.SerializeTo(pair.Key, writer);
					pair.Key.Serialize(pair.Value, writer);
				}
			}

			protected override OptionsStorage ProtectedDeserializeFrom(byte compatibility, BinaryReader reader)
			{
				ProviderPlatforms platform = m_platformFormatter.DeserializeFrom(reader);
				OptionGroupInfo[] groups = new OptionGroupInfo[reader.ReadInt32()];
				for (int i = 0; i < groups.Length; i++)
				{
					groups[i] = m_groupFormatter.DeserializeFrom(reader);
				}
				OptionsStorage result = new OptionsStorage(platform, groups);
				int count = reader.ReadInt32();
				for (int i = 0; i < count; i++)
				{
					OptionInfo option = m_optionFormatter.DeserializeFrom(reader);
					result.m_values[option] = option.Deserialize(reader);
				}
				return result;
			}

			protected override byte GetCompatibilityVersion(OptionsStorage value)
			{
				return 1;
			}
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly ProviderPlatforms m_platform;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly List<OptionGroupInfo> m_groups;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly Dictionary<OptionInfo, IValue> m_values;

		/// <summary>
		/// An empty storage of <paramref name="groups"/>: every option reads as its default.
		/// </summary>
		public OptionsStorage(ProviderPlatforms platform, params OptionGroupInfo[] groups)
		{
			m_platform = platform;
			m_groups = new List<OptionGroupInfo>(groups.Length);
			m_values = new Dictionary<OptionInfo, IValue>();
			foreach (OptionGroupInfo group in groups)
			{
				AddGroup(group);
			}
		}

		public ProviderPlatforms Platform
		{
			[DebuggerStepThrough]
			get { return m_platform; }
		}

		/// <summary>
		/// Returns whether the storage holds the options of <paramref name="group"/>.
		/// </summary>
		public bool Contains(OptionGroupInfo group)
		{
			return m_groups.Contains(group);
		}

		/// <summary>
		/// Value of <paramref name="option"/>: its own, else that of an alias set here, else its
		/// default.
		/// </summary>
		public T GetValue<T>(OptionInfo<T> option)
		{
			IValue value;
			if (m_values.TryGetValue(option, out value))
			{
				return (T)value.Value;
			}
			foreach (OptionInfo alias in option.Aliases)
			{
				if (m_values.TryGetValue(alias, out value))
				{
					return (T)value.Value;
				}
			}
			return option.GetDefault();
		}

		/// <summary>
		/// Sets the value of <paramref name="option"/>. A default value is dropped, so the option
		/// reads as its default again, unless the option is
		/// <see cref="OptionConfig.AlwaysAddValue"/> or an alias of it has a value here.
		/// </summary>
		public void SetValue<T>(OptionInfo<T> option, T value)
		{
			if (!option.AlwaysAddValue && option.IsDefault(value) && !option.Aliases.Any(m_values.ContainsKey))
			{
				m_values.Remove(option);
			}
			else
			{
				m_values[option] = option.GeneratePropertyValue(value);
			}
		}

		/// <summary>
		/// Adds the groups of <paramref name="options"/> missing here, and copies its values over
		/// the ones here.
		/// </summary>
		public void Apply(OptionsStorage options)
		{
			foreach (OptionGroupInfo group in options.m_groups)
			{
				AddGroup(group);
			}
			foreach (KeyValuePair<OptionInfo, IValue> pair in options.m_values)
			{
				m_values[pair.Key] = pair.Key.Copy(pair.Value);
			}
		}

		/// <summary>
		/// A storage of the same groups with copies of the values.
		/// </summary>
		public OptionsStorage Clone()
		{
			OptionsStorage result = new OptionsStorage(m_platform, m_groups.ToArray());
			result.Apply(this);
			return result;
		}

		private void AddGroup(OptionGroupInfo group)
		{
			if (!m_groups.Contains(group))
			{
				m_groups.Add(group);
			}
		}
	}
}
