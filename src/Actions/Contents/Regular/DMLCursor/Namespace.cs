namespace Quest.Schema.Common.Interfaces.Actions.Contents.Regular.DMLCursor
{
	// Contents of platform DML cursor actions; the platform modules declare them.
}
