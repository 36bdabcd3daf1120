namespace Quest.Schema.Common.Interfaces.ObjectToAction
{
	/// <summary>
	/// Which actions are generated for the objects.
	/// </summary>
	public enum GenerationModes
	{
		/// <summary>
		/// Actions that create the objects.
		/// </summary>
		Create = 0,

		/// <summary>
		/// Actions that drop the objects.
		/// </summary>
		Drop = 1,
	}
}
