namespace Quest.Schema.Common.Interfaces.Actions.Contents.Groups
{
	// Contents of platform grouping actions; the platform modules declare them.
}
