namespace Quest.Schema.Common.Interfaces.SuspendedActions
{
}
