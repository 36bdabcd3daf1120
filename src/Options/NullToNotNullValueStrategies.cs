namespace Quest.Schema.Common.Interfaces.Options
{
	/// <summary>
	/// How existing null values are filled when a column becomes NOT NULL.
	/// </summary>
	public enum NullToNotNullValueStrategies
	{
		/// <summary>
		/// Null values are left as they are.
		/// </summary>
		IgnoreFillingNullValues = 0,

		/// <summary>
		/// Null values get the column default, or a constant default of the column type where one
		/// exists.
		/// </summary>
		UseColumnDefaultOrTypeDefaultConstantIfPossible = 1,

		/// <summary>
		/// As <see cref="UseColumnDefaultOrTypeDefaultConstantIfPossible"/>, with a placeholder where
		/// no default exists.
		/// </summary>
		UseColumnDefaultOrTypeDefaultConstantOrPlaceHolder = 2,
	}
}
