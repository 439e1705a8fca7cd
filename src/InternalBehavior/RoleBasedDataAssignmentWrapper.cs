/*
 * Presents a role-based data assignment as an image, its role text and the short name of the
 * element it uses. UsedElement checks three references in a fixed order: the used data element,
 * then the used parameter element, then the used per-instance memory reference. Only the first
 * reference that is set is resolved, and if nothing resolves the result is string.Empty.
 */
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.ServiceNeeds;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.InternalBehavior
{
	/// <summary>
	/// RoleBasedDataAssignmentWrapper
	/// </summary>
	public class RoleBasedDataAssignmentWrapper : ElementWrapperBase<IRoleBasedDataAssignment>
  {
    //-------------------------------------------------------------------------
    [WrapperProperty(Header = "")]
    public System.Windows.Media.ImageSource Image
    {
      get { return Element.ActualWpfImage.Source; }
    }

    [WrapperProperty]
    public string Role
    {
      // A null role is shown as string.Empty.
      get { return Element.Role.Value ?? string.Empty; }
    }

    //-------------------------------------------------------------------------
    [WrapperProperty(Header = "Used Element")]
    public string UsedElement
    {
      get
      {
        // Precedence matters here. If a data element is set but GetVariable returns null, the
        // result is string.Empty and the parameter and memory references are never tried.
        if (Element.UsedDataElement.Value != null)
        {
          if (Element.UsedDataElement.Value != null)
          {
            // GetVariable resolves the data reference to an identifiable element, whose short name
            // is then returned.
            IIdentifiable variable = Element.UsedDataElement.Value.GetVariable();
            if (variable != null)
            {
              return variable.ShortName.Value;
            }
          }
        }
        else if (Element.UsedParameterElement.Value != null)
        {
          if (Element.UsedParameterElement.Value != null)
          {
            // GetParameter resolves the parameter reference the same way; a null result falls
            // through to string.Empty.
            var parameter = Element.UsedParameterElement.Value.GetParameter();
            if (parameter != null)
            {
              return parameter.ShortName.Value;
            }
          }
        }
        else if (Element.UsedPimRef.Value != null)
        {
          if (Element.UsedPimRef.Value != null)
          {
            // The memory reference is used directly for its short name, with no further resolution
            // step.
            return Element.UsedPimRef.Value.ShortName.Value;
          }
        }
        // Reached when no reference is set, or when the chosen reference resolves to null.
        return string.Empty;
      }
    }
  }// class RoleBasedDataAssignmentWrapper
} // namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.InternalBehavior
