namespace Quest.Schema.Common.Interfaces.Compare
{
	/// <summary>
	/// Comparison service of a platform, handed to each <see cref="ObjectCompareContext{TObject}"/>.
	/// </summary>
	public interface ICompareHelper
	{
	}
}
