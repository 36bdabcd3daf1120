namespace Quest.Shared.Cloning
{
	/// <summary>
	/// Declares the namespace, which holds no types of this library.
	/// </summary>
	internal static class NamespaceMarker
	{
	}
}
