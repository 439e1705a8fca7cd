/*
 * Read or write access kind for a local variable.
 */
namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.InternalBehavior.Runnable
{
	public enum LocalVariableKind
	{
		Read,
		Write
	}
}
