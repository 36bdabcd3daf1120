/*
 * Negative short codes for common action content in serialization. Comment through ElseBlock use
 * the same numbers as CommonScriptActions.Indexes, and -4 and -5 are not used here.
 */
using Quest.Schema.Common.Interfaces.Actions.Records;
using Quest.Schema.Common.Interfaces.Base;
using Quest.Shared.Dictionary;
using Quest.Shared.Serialization;
using System;

namespace Quest.Schema.Common.Interfaces.Actions
{
	class CommonActionContentSerializationIndexes
	{
		public const Int16 SyntaxError = -1;
		
		public const Int16 DDL = -2;
		public const Int16 DDLProperties = -3;
		
		public const Int16 Comment = -6;
		public const Int16 Script = -7;
		public const Int16 Print = -8;
		public const Int16 If = -9;
		public const Int16 ThenBlock = -10;
		public const Int16 ElseBlock = -11;
	}
}
