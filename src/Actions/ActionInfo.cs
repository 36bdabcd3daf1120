/*
 * Describes one kind of action on one platform: its index, name and configuration flags, and how
 * to read and write actions of that kind. The non-generic base exposes Serialize and Deserialize,
 * which forward to the abstract General methods. ActionInfo<TContent> implements those by casting
 * to ModelAction<TContent> and using a formatter shared by every info with the same content type.
 */
using Quest.Schema.Common.Interfaces.Base;
using Quest.Schema.Common.Interfaces.Actions.Contents;
using Quest.Shared;
using Quest.Shared.Dictionary;
using Quest.Shared.Serialization;
using System.Diagnostics;
using System.IO;

namespace Quest.Schema.Common.Interfaces.Actions
{
	public abstract class ActionInfo : PlatformInfoBase<short, ActionInfo>
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private readonly ActionConfiguration m_configuration;

		protected ActionInfo(short index, string name, ActionConfiguration configuration, ProviderPlatforms platform, InfoDictionaryBase<short, ActionInfo> set)
			: base(index, set, platform, name)
		{
			this.m_configuration = configuration;
		}

		#region Configurations
		public ActionConfiguration Configuration
		{
			[DebuggerStepThrough]
			get { return m_configuration; }
		}
		
		/// <summary>
		/// Mask-and-compare: true only when all bits of that flag are set in the configuration.
		/// </summary>
		public bool SupportSubActions
		{	
			[DebuggerStepThrough]
			get { return (m_configuration & ActionConfiguration.SupportSubActions) == ActionConfiguration.SupportSubActions; }
		}

		public bool IgnoreAutoDelimiters
		{
			[DebuggerStepThrough]
			get { return (m_configuration & ActionConfiguration.IgnoreAutoDelimiters) == ActionConfiguration.IgnoreAutoDelimiters; }
		}

		public bool GroupAutoDelimiters
		{
			[DebuggerStepThrough]
			get { return (m_configuration & ActionConfiguration.GroupAutoDelimiters) == ActionConfiguration.GroupAutoDelimiters; }
		}
		#endregion Configurations

		#region serialization

		public void Serialize(ModelAction value, BinaryWriter writer)
		{
			this.GeneralSerialize(value, writer);
		}

		protected abstract void GeneralSerialize(ModelAction value, BinaryWriter writer);

		public ModelAction Deserialize(BinaryReader reader)
		{
			return this.GeneralDeserialize(reader);
		}

		protected abstract ModelAction GeneralDeserialize(BinaryReader reader);

		#endregion serialization
	}

	/// <summary>
	/// TContent needs a parameterless constructor, as the new() constraint requires.
	/// </summary>
	public sealed class ActionInfo<TContent> : ActionInfo
		where TContent : ActionContent, new()
	{
		static readonly Formatter<ModelAction<TContent>> ms_actionFormatter = Formatters.GetFormatter<ModelAction<TContent>>();

		public ActionInfo(short index, string name, ActionConfiguration configuration, ProviderPlatforms platform, InfoDictionaryBase<short, ActionInfo> set)
			: base(index, name, configuration, platform, set)
		{ }

		protected sealed override void GeneralSerialize(ModelAction value, BinaryWriter writer)
		{
			// An action whose content type differs from TContent makes this cast throw
			// InvalidCastException.
			ms_actionFormatter.SerializeTo((ModelAction<TContent>)value, writer);
		}

		protected sealed override ModelAction GeneralDeserialize(BinaryReader reader)
		{
			return ms_actionFormatter.DeserializeFrom(reader);
		}
	}
}
