namespace Quest.Shared.Localization
{
	/// <summary>
	/// Turns a value into its localized form.
	/// </summary>
	public interface ILocalizer<TIn, TOut>
	{
		TOut Localize(TIn value);
	}
}
