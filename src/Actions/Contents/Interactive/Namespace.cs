namespace Quest.Schema.Common.Interfaces.Actions.Contents.Interactive
{
	// Contents of platform interactive actions; the platform modules declare them.
}
