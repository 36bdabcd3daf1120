namespace Quest.Schema.Common.Interfaces.Actions.Contents.Regular.Build
{
	// Contents of platform build actions; the platform modules declare them.
}
