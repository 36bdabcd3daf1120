/*
 * Generate checks that a given action belongs to the info passed with it, then hands off to the
 * subclass's GenerateEdit; a null action skips the check.
 */
using Quest.Schema.Common.Interfaces.Tree;
using System;
namespace Quest.Schema.Common.Interfaces.Actions
{
	public abstract class ActionEditFactory
	{
		protected abstract IActionEdit GenerateEdit(ActionInfo info, ModelAction action, IActionEdit parentEdit, ActionOwner parentOwner);
		
		public IActionEdit Generate(ActionInfo info, ModelAction action, IActionEdit parentEdit, ActionOwner parentOwner)
		{
			if (action != null && action.Info != info)
			{
				throw new ArgumentException("Info must be same as action's property 'Info'", "info");
			}
			return GenerateEdit(info, action, parentEdit, parentOwner);
		}
	}
}
