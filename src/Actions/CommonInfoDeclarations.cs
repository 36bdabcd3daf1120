/*
 * Builds the common action infos every platform shares, for the platform the subclass reports, and
 * collects them in one dictionary exposed through IInfoDictionaryHolder. The constructor creates
 * the dictionary first and then each info through CreateInstance, which passes that dictionary and
 * Platform to the ActionInfo constructor. Platform is abstract and read from this base
 * constructor, so a subclass's override runs before the subclass constructor body and must not
 * rely on fields that body sets.
 */
using Quest.Shared;
using Quest.Shared.Serialization;
using Quest.Schema.Common.Interfaces.Actions.Contents;
using Quest.Schema.Common.Interfaces.Actions.Contents.Comment;
using Quest.Shared.Dictionary;
using System.Collections.Generic;

namespace Quest.Schema.Common.Interfaces.Actions
{
    public abstract class CommonInfoDeclarations : IInfoDictionaryHolder<short, ActionInfo>
    {
        public readonly ActionInfo<ActionContent> SyntaxError;

        public readonly ActionInfo<TextActionContent> Script;
        
		public readonly ActionInfo<DDLPropActionContent> Create;
		public readonly ActionInfo<DDLPropActionContent> Alter;
		public readonly ActionInfo<DDLPropActionContent> Drop;
		public readonly ActionInfo<DDLPropActionContent> DropGroup;

		public readonly ActionInfo<TextActionContent> Print;
        public readonly ActionInfo<CommentActionContent> Comment;
        
		public readonly ActionInfo<IfActionContent> If;
        public readonly ActionInfo<ActionContent> ThenBlock;
        public readonly ActionInfo<ActionContent> ElseBlock;

        readonly InfoDictionaryBase<short, ActionInfo> m_dict;

		protected abstract ProviderPlatforms Platform { get; } 

        protected CommonInfoDeclarations()
        {
			// Must come before the CreateInstance calls, because each one passes m_dict; the name
			// puts the platform value before "Actions' Info Dictionary".
			m_dict = new InfoDictionaryBase<short, ActionInfo>(string.Format("{0} Actions' Info Dictionary", Platform));

			// Flags per kind: Create and Alter allow sub-actions and group delimiters; DropGroup,
			// If, Then and Else allow sub-actions; Print groups delimiters; Comment ignores them;
			// SyntaxError, Script and Drop have none.
			SyntaxError =					CreateInstance<ActionContent>(CommonScriptActions.Indexes.SyntaxError,	"SyntaxError");
			Print =							CreateInstance<TextActionContent>(CommonScriptActions.Indexes.Print,	"PRINT",		ActionConfiguration.GroupAutoDelimiters);
			Comment =						CreateInstance<CommentActionContent>(CommonScriptActions.Indexes.Comment, "COMMENT",	ActionConfiguration.IgnoreAutoDelimiters);
			Script =						CreateInstance<TextActionContent>(CommonScriptActions.Indexes.Script,	"SCRIPT");
			Create =						CreateInstance<DDLPropActionContent>(CommonScriptActions.Indexes.Create,"CREATE",		ActionConfiguration.SupportSubActions | ActionConfiguration.GroupAutoDelimiters);
			Alter =							CreateInstance<DDLPropActionContent>(CommonScriptActions.Indexes.Alter,	"ALTER",		ActionConfiguration.SupportSubActions | ActionConfiguration.GroupAutoDelimiters);
			Drop =							CreateInstance<DDLPropActionContent>(CommonScriptActions.Indexes.Drop,	"DROP");
			DropGroup =						CreateInstance<DDLPropActionContent>(CommonScriptActions.Indexes.DropGroup, "DROP GROUP", ActionConfiguration.SupportSubActions);
			If =							CreateInstance<IfActionContent>(CommonScriptActions.Indexes.If,			"IF",			ActionConfiguration.SupportSubActions);
			ThenBlock =						CreateInstance<ActionContent>(CommonScriptActions.Indexes.ThenBlock,	"THEN",			ActionConfiguration.SupportSubActions);
			ElseBlock =						CreateInstance<ActionContent>(CommonScriptActions.Indexes.ElseBlock,	"ELSE",			ActionConfiguration.SupportSubActions);
		}

        /// <summary>
        /// Shorthand for an info with no configuration flags.
        /// </summary>
        protected ActionInfo<T> CreateInstance<T>(short index, string name)
            where T : ActionContent, new()
        {
            return CreateInstance<T>(index, name, ActionConfiguration.None);
        }

        protected ActionInfo<T> CreateInstance<T>(short index, string name, ActionConfiguration configuration)
            where T : ActionContent, new()
        {
            return new ActionInfo<T>(index, name, configuration, Platform, m_dict);
        }

        /// <summary>
        /// An explicit implementation, so the dictionary is reachable only through the interface.
        /// </summary>
        IInfoDictionary<short, ActionInfo> IInfoDictionaryHolder<short, ActionInfo>.Dictionary
        {
            get { return m_dict; }
        }
    }
}
