/*
 * Exposes a view model's ConsistentAdtRemapImpl through a read-only property.
 */
namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.DataType
{
	public interface IConsistentAdtRemapViewModel
	{
		ConsistentAdtRemapImpl ConsistentAdtRemapper { get; }
	}
}
