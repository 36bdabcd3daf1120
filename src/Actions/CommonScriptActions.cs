/*
 * Negative short indexes -1 to -11 for the common action infos that CommonInfoDeclarations
 * creates; the abstract classes only group the constants.
 */
namespace Quest.Schema.Common.Interfaces.Actions
{
	public abstract class CommonScriptActions
	{
		public abstract class Indexes
		{
			public const short SyntaxError = -1;

			public const short Create = -2;
			public const short Alter = -3;
			public const short Drop = -4;
			public const short DropGroup = -5;

			public const short Comment = -6;
			public const short Script = -7;
			public const short Print = -8;
			public const short If = -9;
			public const short ThenBlock = -10;
			public const short ElseBlock = -11;
		}
	}
}
