/*
 * Whether a runnable may enter an exclusive area or runs inside one.
 */
namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.InternalBehavior.Runnable
{
	public enum ExclusiveAreaKind
	{
		CanEnterExclusiveArea,
		RunInsideExclusiveArea
	}
}
