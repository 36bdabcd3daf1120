namespace Quest.Shared.Localization
{
	/// <summary>
	/// Base class of localizers.
	/// </summary>
	public abstract class Localizer<TIn, TOut> : ILocalizer<TIn, TOut>
	{
		public abstract TOut Localize(TIn value);
	}
}
