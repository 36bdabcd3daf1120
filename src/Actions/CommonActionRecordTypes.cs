/*
 * Int32 record type codes for platform-independent actions: None is zero and the rest are
 * negative. The static constructor puts all eleven codes into List. Reading a const does not
 * trigger that constructor, because consts are compiled into callers; List is filled on first
 * access to List.
 */
using System.Collections.Generic;
using Quest.Schema.Common.Interfaces.Actions.Records;
using System;

namespace Quest.Schema.Common.Interfaces.Actions
{
	public abstract class CommonActionRecordTypes
	{
		/// <summary>
		/// The initial capacity of 30 leaves room beyond the eleven codes added below.
		/// </summary>
		public static readonly List<Int32> List = new List<Int32>(30);

		public const Int32 None = 0;

		#region Common Actions (Any platform) [-x]

		public const Int32 SyntaxError = -1;
		public const Int32 Create = -2;
		public const Int32 Alter = -3;
		public const Int32 Drop = -4;
		/// <summary>
		/// These values match CommonScriptActions.Indexes for the same names; -5 has no record type
		/// here.
		/// </summary>
		public const Int32 Print = -8;
		public const Int32 Comment = -6;
		public const Int32 Script = -7;
		public const Int32 If = -9;
		public const Int32 ThenBlock = -10;
		public const Int32 ElseBlock = -11;

		#endregion Common Actions (Any platform) [-x]

		static CommonActionRecordTypes()
		{
			CommonActionRecordTypes.List.Add(CommonActionRecordTypes.None);

			#region Common Actions (Any platform) [-x]

			// Insertion order differs from declaration order: SyntaxError follows Drop, so code
			// reading List positions sees this order.
			CommonActionRecordTypes.List.Add(CommonActionRecordTypes.Create);
			CommonActionRecordTypes.List.Add(CommonActionRecordTypes.Alter);
			CommonActionRecordTypes.List.Add(CommonActionRecordTypes.Drop);
			CommonActionRecordTypes.List.Add(CommonActionRecordTypes.SyntaxError);
			
			CommonActionRecordTypes.List.Add(CommonActionRecordTypes.Print);
			CommonActionRecordTypes.List.Add(CommonActionRecordTypes.Comment);
			CommonActionRecordTypes.List.Add(CommonActionRecordTypes.Script);
			CommonActionRecordTypes.List.Add(CommonActionRecordTypes.If);
			CommonActionRecordTypes.List.Add(CommonActionRecordTypes.ThenBlock);
			CommonActionRecordTypes.List.Add(CommonActionRecordTypes.ElseBlock);

			#endregion Common Actions (Any platform) [-x]
		}
	}
}
