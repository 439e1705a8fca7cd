/*
 * Direction of a scaling: internal value to physical, or physical to internal.
 */
namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.ComputationMethod
{
	public enum ScalingDirection
	{
		InternalToPhys,
		PhysToInternal
	}	
}
