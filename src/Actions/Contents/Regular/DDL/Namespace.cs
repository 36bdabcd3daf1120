namespace Quest.Schema.Common.Interfaces.Actions.Contents.Regular.DDL
{
	// Contents of platform DDL actions; the platform modules declare them.
}
