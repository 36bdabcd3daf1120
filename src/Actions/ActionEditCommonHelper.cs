/*
 * Static entry points that let edit code set an action's id or sub-actions and a DDL content's
 * object, plus a toggle for one configuration flag on action content.
 */
using System.Collections.Generic;
using Quest.Schema.Common.Interfaces.Actions.Contents;
using Quest.Schema.Common.Interfaces.Actions.Records;
using Quest.Schema.Common.Interfaces.Tree.Search;
using System;

namespace Quest.Schema.Common.Interfaces.Actions
{
    public abstract class ActionEditCommonHelper
    {
        public static void SetObj(DDLActionContent content, SearchLevels<string> obj)
        {
            content.SetObj(obj);
        }

        public static void SetSubActions(ModelAction action, List<ModelAction> subActions)
        {
            action.SetSubActions(subActions);
        }

        public static void SetId(ModelAction action, int id)
        {
            action.SetId(id);
        }

        public static void SetConfiguration(ActionContent content, ActionConfigurations configuration, bool enable)
        {
            // OR turns the given bits on; AND with the complement turns off only those bits and
            // leaves every other flag as it was.
            if (enable)
            {
                content.Configuration |= configuration;
            }
            else
            {
                content.Configuration &= ~configuration;
            }
        }
    }
}
