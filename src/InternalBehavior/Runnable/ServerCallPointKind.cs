/*
 * Server call point kind; unlike InvocationEnum, Asynchronous is the default value 0 here.
 */
namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.InternalBehavior.Runnable
{
	public enum ServerCallPointKind
	{
		Asynchronous,
		Synchronous
	}
}
