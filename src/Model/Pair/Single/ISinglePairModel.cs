namespace Quest.Schema.Common.Interfaces.Model.Pair.Single
{
	/// <summary>
	/// The compared pair of one source model and one target model. A platform module implements
	/// it.
	/// </summary>
	public interface ISinglePairModel
	{
	}
}
