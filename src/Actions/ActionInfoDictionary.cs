/*
 * A named dictionary of action infos keyed by short index; it adds only a constructor to its base.
 */
using Quest.Schema.Common.Interfaces.Actions.Contents;
using Quest.Shared.Dictionary;
using Quest.Shared.Serialization;

namespace Quest.Schema.Common.Interfaces.Actions
{
	public class ActionInfoDictionary : InfoDictionaryBase<short, ActionInfo>
	{
		public ActionInfoDictionary(string name)
			: base(name)
		{}
	}
}
