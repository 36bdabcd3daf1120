namespace Quest.Shared.Decorators.Values
{
	/// <summary>
	/// A boxed value.
	/// </summary>
	public interface IValue
	{
		object Value { get; }
	}

	/// <summary>
	/// A value of type <typeparamref name="T"/>.
	/// </summary>
	public interface IValue<T> : IValue
	{
		new T Value { get; }
	}
}
