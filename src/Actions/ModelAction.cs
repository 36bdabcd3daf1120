/*
 * Models an action as an info-typed object with an id, optional nested sub-actions and a content
 * object, and gives it a binary format. The outer Formatter writes the action's short info index
 * and then lets that info serialize the rest. FormatterBase writes the id, the sub-action count
 * and each sub-action prefixed by its own info index, then the content through Serialize3. Reading
 * follows the same order and resolves every index through the platform's ActionService info
 * dictionary. It builds the action through Deserialize3 and only then assigns the id and
 * sub-actions, since the constructor takes only info and content.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Quest.Schema.Common.Interfaces.Actions.Contents;
using Quest.Schema.Common.Interfaces.Base;
using Quest.Shared;
using Quest.Shared.Collections;
using Quest.Shared.Dictionary;
using Quest.Shared.Serialization;
using Diagnostics = System.Diagnostics;

namespace Quest.Schema.Common.Interfaces.Actions {
    [Serializable]
    public abstract class ModelAction: ObjectWithPlatformInfo<short, ActionInfo, ObjectWithActionInfoContext>, IModelAction {
        /// <summary>
        /// Top-level formatter for any ModelAction: the leading index lets the reader pick the
        /// concrete info, and so the concrete type, before reading anything else.
        /// </summary>
        public sealed class Formatter: ClassFormatter<ModelAction> {
            private readonly IInfoDictionary<short, ActionInfo> m_actionDict;

            public Formatter(ProviderPlatforms platform) {
                // The dictionary is fetched once per formatter for the given platform, so every
                // index read later must exist in that platform's action infos.
                m_actionDict = GlobalServices.Get<ActionService>(platform).Infos;
            }

            protected override void SerializeNotNullTo(ModelAction value, BinaryWriter writer) {
                // The index must come first because DeserializeNotNullFrom begins with ReadInt16
                // and uses that value to choose the deserializer.
                writer.Write(value.Info.Index);
                value.Info.Serialize(value, writer);
            }
            protected override ModelAction DeserializeNotNullFrom(BinaryReader reader) {
                short infoIdx = reader.ReadInt16();
                return m_actionDict[infoIdx].Deserialize(reader);
            }
        }

        [Diagnostics.DebuggerBrowsable(Diagnostics.DebuggerBrowsableState.Never)]
        private int m_id;
        /// <summary>
        /// Null means the action has no sub-actions; SubActions then exposes the shared empty
        /// NullList instead of null.
        /// </summary>
        private List<ModelAction> m_subActions;

        protected ModelAction(ActionInfo info): base(info) { }

        #region Operation: ToString
        public override string ToString() {
            string contentStr = Content.GetDiagnosticString();
            // With no diagnostic text only the info is shown; otherwise info and content are
            // joined by one space.
            if (string.IsNullOrEmpty(contentStr)) return Info.ToString();
            return string.Format("{0} {1}", Info, contentStr);
        }
        #endregion

        #region Property: Content
        public abstract ActionContent Content { get; }
        #endregion

        #region Property: Id
        public int Id {
            [Diagnostics.DebuggerStepThrough]
            get { return m_id; }
        }
        #endregion

        #region Interface: IModelAction
        public virtual IList<ModelAction> SubActions {
            get { return m_subActions ?? NullList<ModelAction>.Instance; }
        }
        /// <summary>
        /// The explicit interface reports every ModelAction as not new.
        /// </summary>
        bool IModelAction.IsNew { get { return false; } }
        IEnumerable<IModelAction> IModelAction.SubActions { get { return Quest.Shared.Collections.Enumerable.Convert<ModelAction, IModelAction>(SubActions); } }
        #endregion

        internal void SetId(int id) {
            m_id = id;
        }

        /// <summary>
        /// A null list is always accepted, even when the info does not support sub-actions; only a
        /// non-null list on such an info throws.
        /// </summary>
        internal void SetSubActions(List<ModelAction> subActions) {
            if (!Info.SupportSubActions && subActions != null) {
                throw new ApplicationException("Trying add sub action to action doesn't supported sub actions");
            }
            m_subActions = subActions;
        }

        protected abstract class FormatterBase<T>: ObjectWithPlatformInfo<short, ActionInfo, ObjectWithActionInfoContext>.FormatterBase<T> where T: ModelAction {
            protected sealed override void Serialize2(T value, BinaryWriter writer) {
                writer.Write(value.m_id);
                // A null list is written as count 0, and reading count 0 gives back null, so an
                // empty non-null list comes back as null.
                writer.Write(value.m_subActions == null ? 0 : value.m_subActions.Count);
                if (value.m_subActions != null) {
                    foreach (ModelAction subAction in value.m_subActions) {
                        // Each sub-action carries its own info index, so children may be of
                        // different content types, and grandchildren are written through the child
                        // info's own Serialize.
                        writer.Write(subAction.Info.Index);
                        subAction.Info.Serialize(subAction, writer);
                    }
                }
                // Content is written after the sub-actions, and Deserialize2 must read in exactly
                // this order: id, count, sub-actions, content.
                Serialize3(value, writer);
            }
            protected abstract void Serialize3(T value, BinaryWriter writer);

            protected sealed override T Deserialize2(ActionInfo info, BinaryReader reader) {
                int id = reader.ReadInt32();
                int subActionCount = reader.ReadInt32();
                List<ModelAction> subActions = null;
                if (subActionCount != 0) {
                    subActions = new List<ModelAction>(subActionCount);
                    for (int i = 0; i < subActionCount; i++) {
                        short infoIndex = reader.ReadInt16();
                        // Sub-action infos are looked up on the parent info's platform, so the
                        // whole tree must belong to one platform.
                        var subInfo = GlobalServices.Get<ActionService>(info.Platform).Infos[infoIndex];
                        subActions.Add(subInfo.Deserialize(reader));
                    }
                }
                // Construction takes only info and content, so the id and sub-actions read earlier
                // are assigned afterwards through the internal setters, which also run the
                // sub-action support check.
                T action = Deserialize3(info, reader);
                action.SetId(id);
                action.SetSubActions(subActions);
                return action;
            }
            protected abstract T Deserialize3(ActionInfo info, BinaryReader reader);
        }
    }

    [Serializable]
    [SerializableFormatter(typeof (ModelAction<>.Formatter))]
    public sealed class ModelAction<TContent>: ModelAction where TContent: ActionContent, new() {
        /// <summary>
        /// Content bytes are handled by the shared formatter registered for TContent.
        /// </summary>
        private sealed class Formatter: FormatterBase<ModelAction<TContent>> {
            private readonly Formatter<TContent> m_contentFormatter = Formatters.GetFormatter<TContent>();

            protected override void Serialize3(ModelAction<TContent> value, BinaryWriter writer) {
                m_contentFormatter.SerializeTo(value.m_content, writer);
            }

            protected override ModelAction<TContent> Deserialize3(ActionInfo info, BinaryReader reader) {
                var content = m_contentFormatter.DeserializeFrom(reader);
                // The cast throws InvalidCastException if the resolved info is not an
                // ActionInfo<TContent>.
                return new ModelAction<TContent>((ActionInfo<TContent>) info, content);
            }
        }

        private readonly TContent m_content;

        public ModelAction(ActionInfo<TContent> info, TContent content): base(info) {
            // A null content is replaced by a fresh TContent, so Content and ContentTyped never
            // return null.
            m_content = content ?? new TContent();
        }

        #region Property: Content
        public override ActionContent Content {
            [Diagnostics.DebuggerStepThrough]
            get { return m_content; }
        }
        #endregion
        #region Property: ContentTyped
        public TContent ContentTyped {
            [Diagnostics.DebuggerStepThrough]
            get { return m_content; }
        }
        #endregion
    }
}
