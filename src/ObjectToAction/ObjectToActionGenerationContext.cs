namespace Quest.Schema.Common.Interfaces.ObjectToAction
{
	/// <summary>
	/// State shared by the generation of actions from objects within one run. A platform module
	/// derives it with what its generator needs.
	/// </summary>
	public abstract class ObjectToActionGenerationContext
	{
	}
}
