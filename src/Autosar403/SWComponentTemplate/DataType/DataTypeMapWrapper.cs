/*
 * Wraps one data type map as a grid row, exposing its application and implementation data type
 * references as descriptor view models built on first read. The implementation reference uses
 * MultiAssignAdtViewModel, whose select and delete actions also write the value into every
 * selected map of the owning DataTypeMappingSetViewModel grid. Dispose releases both descriptors
 * and drops the element and dialog links.
 */
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype.DataTypeMapSubtypes;
using torneTec.SystemDesk.GuiFoundation.ViewModels.DescriptorViewModels;
using torneTec.SystemDesk.GuiFoundation.ViewModels.Dialogs;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.DataType
{
  /// <summary>
  /// The data type map wrapper
  /// </summary>
  public class DataTypeMapWrapper : ElementWrapperBase<IDataTypeMap>
  {
    /// <summary>
    /// The application data type
    /// </summary>
    private IORPropertyDescriptorViewModel applicationDataTypeRef;
    /// <summary>
    /// Descriptor for ImplementationDataTypeRef
    /// </summary>
    private IORPropertyDescriptorViewModel implementationDataTypeRef;

    /// <summary>
    /// Gets the ApplicationDataTypeRef
    /// </summary>
    [WrapperProperty]
    public IORPropertyDescriptorViewModel ApplicationDataTypeRef
    {
      get
      {
        // Built once on first read and cached until Dispose; Element must still be set at that
        // point.
        if (applicationDataTypeRef == null)
        {
          applicationDataTypeRef = new ORPropertyDescriptorViewModel<IApplicationDataTypeRef>(
            this.Element.ApplicationDataTypeRef,
            this.DialogViewModel,
            "ApplicationDataTypeRef");
        }

        return this.applicationDataTypeRef;
      }
    }

    /// <summary>
    /// Gets the ImplementationDataTypeRef
    /// </summary>
    [WrapperProperty]
    public IORPropertyDescriptorViewModel ImplementationDataTypeRef
    {
      get
      {
        if (implementationDataTypeRef == null)
        {
          // MultiAssignAdtViewModel casts DialogViewModel to DataTypeMappingSetViewModel, so this
          // wrapper needs that dialog as its host.
          implementationDataTypeRef = new MultiAssignAdtViewModel(
           Element.ImplementationDataTypeRef,
           DialogViewModel,
           "ImplementationDataTypeRef");
        }

        return this.implementationDataTypeRef;
      }
    }

    /// <summary>
    /// Cleanups this instance
    /// </summary>
    public override void Dispose()
    {
      // Each descriptor is nulled after disposal, so a repeated Dispose call skips it.
      if (applicationDataTypeRef != null)
      {
        applicationDataTypeRef.Dispose();
        applicationDataTypeRef = null;
      }

      if (implementationDataTypeRef != null)
      {
        implementationDataTypeRef.Dispose();
        implementationDataTypeRef = null;
      }

      this.DialogViewModel = null;
      this.Element = null;
    }
  }
}
