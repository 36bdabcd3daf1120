namespace Quest.Shared.Memorizing
{
	/// <summary>
	/// Object that keeps computed values and can forget them.
	/// </summary>
	public abstract class MemorizableObject
	{
		/// <summary>
		/// Forgets every kept value.
		/// </summary>
		public abstract void Clear();
	}
}
