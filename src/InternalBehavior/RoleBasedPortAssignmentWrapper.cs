/*
 * Presents a role-based port assignment as an image, the referenced port's short name, its
 * interface name and the role text. The interface name depends on the port's type: a provided port
 * reports its provided interface and a required port reports its required interface. An unset
 * port, or a port of any other type, gives string.Empty.
 */
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.InternalBehavior
{
	/// <summary>
	/// RoleBasedPortAssignmentWrapper
	/// </summary>
	public class RoleBasedPortAssignmentWrapper : ElementWrapperBase<IRoleBasedPortAssignment>
	{
    //-------------------------------------------------------------------------
    [WrapperProperty(Header = "")]
    public System.Windows.Media.ImageSource Image
    {
      get { return Element.ActualWpfImage.Source; }
    }

    [WrapperProperty]
    public string Port
    {
      get
      {
        // With no port reference the result is string.Empty; otherwise the port's short name is
        // returned.
        if (Element.PortPrototypeRef.Value == null)
        {
          return string.Empty;
        }
        else
        {
          return Element.PortPrototypeRef.Value.ShortName.Value;
        }
      }
    }

    [WrapperProperty]
    public string Interface
    {
      get
      {
        // The as cast gives null both for an unset reference and for a port of another type, so no
        // separate null test is needed.
        IPPortPrototype pPort = Element.PortPrototypeRef.Value as IPPortPrototype;
        if (pPort != null)
        {
          // The null-conditional operator turns an unset interface reference into string.Empty
          // instead of a dereference failure.
          return pPort.ProvidedInterfaceTref.Value?.ShortName.Value ?? string.Empty;
        }
        // Re-reads the reference and tries the required-port type when the port is not a provided
        // port.
        IRPortPrototype rPort = Element.PortPrototypeRef.Value as IRPortPrototype;
        if (rPort != null)
        {
          return rPort.RequiredInterfaceTref.Value?.ShortName.Value ?? string.Empty;
        }
        // Reached when the reference is unset or the port is neither a provided nor a required
        // port.
        return string.Empty;
      }
    }

    [WrapperProperty]
    public string Role
    {
      // A null role is shown as string.Empty, matching the other string properties here.
      get { return Element.Role.Value ?? string.Empty; }
    }
  }// class RoleBasedPortAssignmentWrapper
} // namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.InternalBehavior
