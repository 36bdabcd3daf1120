/*
 * Gives a remotable view over an action container. The constructor walks every action and its
 * sub-actions depth-first into a SortedList keyed by id, and GetOverviewContent looks actions up
 * there. GetActions builds a fresh record collection through the factory on each call. The id map
 * is a snapshot taken at construction.
 */
using System;
using System.Collections.Generic;
using Quest.Schema.Common.Interfaces.Actions.Records;
using Quest.Shared;
using Diagnostics = System.Diagnostics;

namespace Quest.Schema.Common.Interfaces.Actions.Viewer {
    public sealed class ActionContainerViewer: MarshalByRefObject, IActionContainerViewer {
        private readonly IActionContainer m_actionContainer;
        private readonly SortedList<int, ModelAction> m_actionsDict;
        private readonly ActionRecordFactory m_actionFactory;
        private readonly ProviderPlatforms m_platform;

        public ActionContainerViewer(ProviderPlatforms platform, IActionContainer actionContainer): this(platform,
                                                                                                         actionContainer,
                                                                                                         new ActionRecordFactory(platform)) {
        }

        public ActionContainerViewer(ProviderPlatforms platform, IActionContainer actionContainer, ActionRecordFactory actionFactory) {
            // Only the factory is checked. A null container gives an empty id map, and GetActions
            // then hands null to the factory, which yields no records.
            if (actionFactory == null) {
                throw new ArgumentNullException("actionFactory");
            }
            m_actionContainer = actionContainer;
            m_actionFactory = actionFactory;
            m_platform = platform;

            m_actionsDict = new SortedList<int, ModelAction>();
            if (m_actionContainer != null) {
                foreach (ModelAction modelAction in actionContainer) {
                    FillActionDictionary(modelAction);
                }
            }
        }

        public IActionContainer Container {
            [Diagnostics.DebuggerStepThrough]
            get { return m_actionContainer; }
        }

        public ProviderPlatforms Platform {
            [Diagnostics.DebuggerStepThrough]
            get { return m_platform; }
        }

        public ActionRecordCollection GetActions() {
            return m_actionFactory.GetActions(Container);
        }

        public ActionOverviewContent GetOverviewContent(int actionId) {
            // The SortedList indexer throws KeyNotFoundException for an id not collected at
            // construction.
            var action = m_actionsDict[actionId];
            return GlobalServices.Get<ActionService>(Platform).GetOverviewContent(action);
        }

        private void FillActionDictionary(ModelAction action) {
            // Add throws ArgumentException on a repeated id, so ids must be unique across the
            // whole tree, sub-actions included.
            m_actionsDict.Add(action.Id, action);
            foreach (ModelAction subAction in action.SubActions) {
                FillActionDictionary(subAction);
            }
        }
    }
}
