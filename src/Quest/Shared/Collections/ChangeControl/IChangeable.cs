using System;

namespace Quest.Shared.Collections.ChangeControl
{
	/// <summary>
	/// Object that tells when it changes.
	/// </summary>
	public interface IChangeable
	{
		event EventHandler Changed;
	}
}
