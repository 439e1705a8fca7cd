/*
 * Receives an element dropped onto the first or second interface side of a mapping.
 */
namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.PortInterfaceMapping
{
	public interface IAcceptMappingElementDrop
	{
		void DropFirstInterfaceElement( object element );
		void DropSecondInterfaceElement( object element );
	}
}
