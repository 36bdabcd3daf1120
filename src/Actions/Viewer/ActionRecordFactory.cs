/*
 * Flattens an action tree into ActionRecords in depth-first order. Top-level records get parent id
 * -1, and each nested record gets its parent's id. Each record carries three localized values
 * (action type, object type, object name) and the action's configuration flags with some group
 * bits masked out. Top-level iteration runs one element behind, so it can tell the first and last
 * actions apart.
 */
using System;
using System.Collections.Generic;
using Quest.Schema.Common.Interfaces.Actions.Records;
using Quest.Schema.Common.Interfaces.Base;
using Quest.Shared;
using Quest.Shared.Localization;

namespace Quest.Schema.Common.Interfaces.Actions.Viewer {
    public sealed class ActionRecordFactory {
        /// <summary>
        /// Each localizer turns a ModelAction into one record column; the platform constructor
        /// takes all three from that platform's ActionService.
        /// </summary>
        private readonly ILocalizer<ModelAction, int> m_objTypeLocalizer, m_actionTypeLocalizer;
        private readonly ILocalizer<ModelAction, string> m_objNameLocalizer;

        public ActionRecordFactory(ProviderPlatforms platform)
            : this(GlobalServices.Get<ActionService>(platform).ActionTypeLocalizer,
                   GlobalServices.Get<ActionService>(platform).ObjectTypeLocalizer,
                   GlobalServices.Get<ActionService>(platform).ObjectNameLocalizer) {
        }

        public ActionRecordFactory(ILocalizer<ModelAction, int> actionTypeLocalizer, ILocalizer<ModelAction, int> objTypeLocalizer, ILocalizer<ModelAction, string> objNameLocalizer) {
            if (actionTypeLocalizer == null) throw new ArgumentNullException("actionTypeLocalizer");
            if (objTypeLocalizer == null) throw new ArgumentNullException("objTypeLocalizer");
            if (objNameLocalizer == null) throw new ArgumentNullException("objNameLocalizer");

            m_actionTypeLocalizer = actionTypeLocalizer;
            m_objTypeLocalizer = objTypeLocalizer;
            m_objNameLocalizer = objNameLocalizer;
        }

        public ActionRecordCollection GetActions(IEnumerable<ModelAction> actions) {
            return new ActionRecordCollection(GetTopActions(actions));
        }

        /// <summary>
        /// Yields each action only once the next one arrives, so the last one is handled after the
        /// loop. For A, B, C: A loses BeginGroup, B is unchanged, C loses EndGroup. A single action
        /// is yielded only after the loop, with just EndGroup removed.
        /// </summary>
        private IEnumerable<ActionRecord> GetTopActions(IEnumerable<ModelAction> actions) {
            if (actions == null) yield break;

            ModelAction prevAction = null;
            ActionConfigurations disableConfiguration = ActionConfigurations.BeginGroup;
            foreach (ModelAction action in actions) {
                if (prevAction != null) {
                    yield return GetAction(-1, prevAction, disableConfiguration);
                    disableConfiguration = ActionConfigurations.None;
                    // Each top-level record is followed at once by all of its descendants,
                    // depth-first, before the next top-level record.
                    foreach (var record in GetActions(prevAction.Id, prevAction.SubActions)) {
                        yield return record;
                    }
                }
                prevAction = action;
            }

            disableConfiguration = ActionConfigurations.EndGroup;
            if (prevAction != null) {
                yield return GetAction(-1, prevAction, disableConfiguration);
                foreach (var record in GetActions(prevAction.Id, prevAction.SubActions)) {
                    yield return record;
                }
            }
        }
        /// <summary>
        /// Nested records keep their configuration unmasked and take the enclosing action's id as
        /// their parent.
        /// </summary>
        private IEnumerable<ActionRecord> GetActions(int parentId, IEnumerable<ModelAction> actions) {
            if (actions == null) yield break;

            foreach (ModelAction action in actions) {
                yield return GetAction(parentId, action);
                foreach (var record in GetActions(action.Id, action.SubActions)) {
                    yield return record;
                }
            }
        }
        private ActionRecord GetAction(int parentId, ModelAction action) { return GetAction(parentId, action, ActionConfigurations.None); }
        private ActionRecord GetAction(int parentId, ModelAction action, ActionConfigurations disableConfiguration) {
            int actionType = m_actionTypeLocalizer.Localize(action);
            int? objType = m_objTypeLocalizer.Localize(action);
            string objectName = m_objNameLocalizer.Localize(action);
            // The AND with the complement clears only the bits in disableConfiguration and keeps
            // every other configuration bit as set in the content.
            return new ActionRecord(action.Id, parentId, actionType, objType, objectName, action.Content.Configuration & ~disableConfiguration);
        }
    }
}
