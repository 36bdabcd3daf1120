using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using Quest.Schema.Common.Interfaces.Base;
using Quest.Schema.Common.Interfaces.ObjectProperties.PropertyValues;
using Quest.Shared;
using Quest.Shared.Decorators.Values;
using Quest.Shared.Serialization;

namespace Quest.Schema.Common.Interfaces.Options
{
	/// <summary>
	/// Meta information about service option.
	/// </summary>
	/// <remarks>
	/// This type used instead for <see cref="Quest.Shared.Dictionary.InfoDictionary{TIndex,TInfo}"/>
	///	for default value generic propery. Do not check type of
	///	properties value using <see cref="T:Quest.Schema.Common.Interfaces.Options.OptionInfo"/> as type,
	///	use <see cref="CheckValueType"/> instead. Use <see cref="GenerateValue"/> to generate
	///	<see cref="T:Quest.Shared.Decorators.Values.IValue"/> for this option.
	/// </remarks>
	/// <seealso cref="Quest.Shared.Dictionary.InfoDictionary{TIndex,TInfo}"/>
	[SerializableFormatter(typeof(Formatter))]
	public abstract class OptionInfo : PlatformInfoBase<int, OptionInfo>
	{
		/// <summary>
		/// When deserialized, an option is looked up by index in the OptionsService of its
		/// platform.
		/// </summary>
		private sealed class Formatter : PlatformInfoFormatter<int, OptionInfo>
		{
			public Formatter()
				: base((ProviderPlatforms platform) => GlobalServices.Get<OptionsService>(platform).Options)
			{
				// The service of ProviderPlatforms.All is registered by OptionGroups.
				OptionGroups.Initialize();
			}
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly OptionConfig m_config;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly OptionGroupInfo m_group;

		protected readonly List<OptionInfo> m_aliases;

		/// <summary>
		/// Returns whether to deal with empty value.
		/// </summary>
		public bool AlwaysAddValue
		{
			get
			{
				return (m_config & OptionConfig.AlwaysAddValue) == OptionConfig.AlwaysAddValue;
			}
		}

		/// <summary>
		/// Option group that option belongs to.
		/// </summary>
		public OptionGroupInfo Group => m_group;

		/// <summary>
		/// Options' aliases.
		/// </summary>
		public IEnumerable<OptionInfo> Aliases => m_aliases;

		/// <summary>
		/// Generate property for value. Type of value is equal to <see cref="P:Quest.Schema.Common.Interfaces.Options.OptionInfo`1.ValueType" />.
		/// </summary>
		/// <inheritdoc cref="OptionInfo{T}.GenerateValue"/>
		public abstract IValue GenerateValue(object value);

		/// <summary>
		/// Check value type.
		/// </summary>
		/// <param name="value"><see cref="T:Quest.Shared.Decorators.Values.IValue" /> to check.</param>
		/// <returns>
		/// 	<see langword="true"/> if <see cref="P:Quest.Shared.Decorators.Values.IValue`1.Value" /> is <see cref="P:Quest.Schema.Common.Interfaces.Options.OptionInfo`1.ValueType" />,
		/// 	otherwise <see langword="false"/>.
		/// </returns>
		public abstract bool CheckValueType(IValue value);

		/// <summary>
		/// Comparer for <paramref name="left"/> and <paramref name="right"/> <see cref="P:Quest.Shared.Decorators.Values.IValue`1.Value"/>.
		/// </summary>
		/// <param name="left">Left value.</param>
		/// <param name="right">Right value.</param>
		/// <remarks>
		/// If one of values isn't <see cref="P:Quest.Schema.Common.Interfaces.Options.OptionInfo`1.ValueType" />,
		/// 	then <see langword="false"/> will be returned.
		/// </remarks>
		/// <returns>
		/// 	<see langword="true"/> if <paramref name="left"/> and
		///		<paramref name="right"/> <see cref="P:Quest.Shared.Decorators.Values.IValue`1.Value"/> are equal, 
		///		otherwise <see langword="false"/>.
		/// </returns>
		public abstract bool ValueEquals(IValue left, IValue right);

		/// <summary>
		/// Get default value.
		/// </summary>
		/// <inheritdoc cref="OptionInfo{T}.GetDefaultValue"/>
		public abstract IValue GetDefaultValue();

		/// <summary>
		/// Check that <paramref name="value"/> is <see langword="default"/> value.
		/// </summary>
		public abstract bool IsDefault(IValue value);

		/// <summary>
		/// Copy option.
		/// </summary>
		public abstract IValue Copy(IValue value);

		/// <summary>
		/// Prepares the value for updating.
		/// </summary>
		public abstract IValue StartInitialization();

		/// <summary>
		/// Serialize option. <see cref="P:Quest.Shared.Decorators.Values.IValue`1.Value" /> type is <see cref="P:Quest.Schema.Common.Interfaces.Options.OptionInfo`1.ValueType" />.
		/// </summary>
		public void Serialize(IValue value, BinaryWriter writer)
		{
			GeneralSerializePropertyValue(value, writer);
		}

		/// <summary>
		/// Deserialize option. <see cref="P:Quest.Shared.Decorators.Values.IValue`1.Value" /> type is <see cref="P:Quest.Schema.Common.Interfaces.Options.OptionInfo`1.ValueType" />.
		/// </summary>
		public IValue Deserialize(BinaryReader reader)
		{
			return GeneralDeserializePropertyValue(reader);
		}

		public override string ToString()
		{
			return $"{Group}.{base.Name}";
		}

		/// <summary>
		/// The dictionary is passed as null here; OptionInfo&lt;T&gt; adds itself to its own
		/// dictionary instead.
		/// </summary>
		protected OptionInfo(int index, string name, ProviderPlatforms platform, OptionGroupInfo group, OptionConfig config)
			: base(index, null, platform, new string[1]
			{
				name
			})
		{
			m_group = group;
			m_config = config;
			m_aliases = new List<OptionInfo>();
		}

		protected abstract IValue GeneralDeserializePropertyValue(BinaryReader reader);
		protected abstract void GeneralSerializePropertyValue(IValue value, BinaryWriter writer);
	}

	/// <summary>
	/// Meta information about service option.
	/// </summary>
	/// <typeparam name="T"><see cref="P:Quest.Schema.Common.Interfaces.Options.OptionInfo`1.ValueType" />.</typeparam>
	/// <seealso cref="Quest.Shared.Dictionary.InfoDictionary{TIndex,TInfo}"/>
	/// <seealso cref="OptionInfo"/>
	public class OptionInfo<T> : OptionInfo
	{
		private readonly IEqualityComparer<T> m_comparer;

		private readonly Formatter<T> m_formatter;

		private readonly System.Func<ProviderPlatforms, T> m_defaultMethod;

		private readonly System.Func<ProviderPlatforms, T> m_startInitializationMethod;

		private readonly System.Func<T, T> m_copyMethod;

		/// <summary>
		/// Strings are compared with the invariant culture, so equality does not change with the
		/// current culture.
		/// </summary>
		private static IEqualityComparer<T> GetComparer()
		{
			if (typeof(T) == typeof(string))
			{
				return System.StringComparer.InvariantCulture as IEqualityComparer<T>;
			}
			return EqualityComparer<T>.Default;
		}

		/// <summary>
		/// Returns the same instance, which is enough for immutable T. Mutable T needs a copyMethod
		/// that clones it.
		/// </summary>
		private static T DefaultCopyMethod(T value)
		{
			return value;
		}

		private static Formatter<T> GetDefaultFormatter()
		{
			Formatter<T> formatter;
			if (Formatters.TryGetFormatter<T>(out formatter))
			{
				return formatter;
			}
			// Falls back to a placeholder formatter when T has no registered one.
			return FakeFormatter<T>.Instance;
		}

		public OptionInfo(int index, string name, OptionInfoDictionary dictionary, ProviderPlatforms platform, Formatter<T> formatter, IEqualityComparer<T> comparer, OptionGroupInfo group, System.Func<ProviderPlatforms, T> defaultMethod, System.Func<T, T> copyMethod, System.Func<ProviderPlatforms, T> startInitializationMethod)
			: this(index, name, dictionary, platform, formatter, comparer, group, defaultMethod, copyMethod, startInitializationMethod, OptionConfig.None)
		{
		}

		public OptionInfo(int index, string name, OptionInfoDictionary dictionary, ProviderPlatforms platform, Formatter<T> formatter, IEqualityComparer<T> comparer, OptionGroupInfo group, System.Func<ProviderPlatforms, T> defaultMethod, System.Func<T, T> copyMethod, System.Func<ProviderPlatforms, T> startInitializationMethod, OptionConfig config)
			: base(index, name, platform, group, config)
		{
			// The default value is required because IsDefault and GetDefaultValue both call it.
			// The other delegates have fallbacks; StartInitialization falls back to the default.
			if (defaultMethod == null)
			{
				throw new System.ArgumentNullException("defaultMethod");
			}
			m_comparer = comparer ?? GetComparer();
			m_formatter = formatter ?? GetDefaultFormatter();
			m_defaultMethod = defaultMethod;
			m_copyMethod = copyMethod ?? DefaultCopyMethod;
			m_startInitializationMethod = startInitializationMethod ?? defaultMethod;
			// Registers the option as the last step of construction, once all fields are set. A
			// null dictionary throws here.
			dictionary.Add(this);
		}

		/// <summary>
		/// Generate property for <paramref name="value"/>.
		/// </summary>
		/// <param name="value">
		/// 	Value to wrap into 
		///		<see cref="T:Quest.Schema.Common.Interfaces.ObjectProperties.PropertyValues.PropertyValue`1" />.
		/// </param>
		/// <returns><see cref="T:Quest.Schema.Common.Interfaces.ObjectProperties.PropertyValues.PropertyValue`1" />.</returns>
		public IValue<T> GeneratePropertyValue(T value)
		{
			return new PropertyValue<T>(value);
		}

		/// <summary>
		/// Generate property for <paramref name="value"/>.
		/// </summary>
		/// <param name="value">
		/// 	Value to wrap into
		///		<see cref="T:Quest.Schema.Common.Interfaces.ObjectProperties.PropertyValues.PropertyValue`1" />.
		///		This value must be <typeparamref name="T"/> type.
		/// </param>
		/// <inheritdoc cref="GeneratePropertyValue(T)"/>
		/// <exception cref="T:System.InvalidCastException">
		/// <paramref name="value"/> is other type.
		/// </exception>
		public override IValue GenerateValue(object value)
		{
			return new PropertyValue<T>((T)value);
		}

		/// <inheritdoc cref="GenerateValue"/>
		public override bool CheckValueType(IValue value)
		{
            return value is IValue<T>;
		}

		/// <inheritdoc cref="Comparer"/>
		public override bool ValueEquals(IValue left, IValue right)
		{
			IValue<T> leftValue = left as IValue<T>;
			IValue<T> rightValue = right as IValue<T>;
			if (leftValue == null || rightValue == null)
			{
				return false;
			}
			// Uses the same comparer as IsDefault; for strings it is the invariant culture.
			return m_comparer.Equals(leftValue.Value, rightValue.Value);
		}

		/// <inheritdoc cref="OptionInfo.GetDefaultValue"/>
		public override IValue GetDefaultValue()
		{
			return new ValueDecorator<T>(GetDefault());
		}

		/// <inheritdoc />
		public override bool IsDefault(IValue value)
		{
            // Throws InvalidCastException when the value is not T. A null value.Value for a value
            // type T throws instead.
            return IsDefault((T)value.Value);
		}

		/// <inheritdoc />
		public override IValue Copy(IValue value)
		{
			return new ValueDecorator<T>(m_copyMethod((T)value.Value));
		}

		public override IValue StartInitialization()
		{
			return new ValueDecorator<T>(m_startInitializationMethod.Invoke(base.Platform));
		}

		public T GetDefault()
		{
			// Runs the delegate on every call, so a new default is produced each time for the
			// option's platform.
			return m_defaultMethod.Invoke(base.Platform);
		}

		/// <summary>
		/// Check that <paramref name="value"/> is <see langword="default"/> value.
		/// </summary>
		public bool IsDefault(T value)
		{
			return m_comparer.Equals(value, GetDefault());
		}

		protected override IValue GeneralDeserializePropertyValue(BinaryReader reader)
		{
			return new PropertyValue<T>(m_formatter.DeserializeFrom(reader));
		}

		protected override void GeneralSerializePropertyValue(IValue value, BinaryWriter writer)
		{
			// Callers must pass a value of type T; use CheckValueType first.
			m_formatter.SerializeTo((T)value.Value, writer);
		}

		internal void AddAlias(OptionInfo<T> alias)
		{
			m_aliases.Add(alias);
		}
	}
}
