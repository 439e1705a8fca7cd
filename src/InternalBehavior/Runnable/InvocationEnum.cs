/*
 * Synchronous or asynchronous invocation, visible only within this assembly; Synchronous is the
 * default value 0.
 */
namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.InternalBehavior.Runnable
{
	internal enum InvocationEnum
	{
		Synchronous,
		Asynchronous
	}
}
