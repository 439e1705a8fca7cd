using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype;
using torneTec.SystemDesk.GuiFoundation.ViewModels.DescriptorViewModels;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.DataType
{
  /// <summary>
  /// The consistent data type remap wrapper
  /// </summary>
  public class ConsistentAdtRemapWrapper : ElementWrapperBase<IDataTypeMap>
  {
    #region Members

    /// <summary>
    /// Descriptor for the assigned implementation data type
    /// </summary>
    private IORPropertyDescriptorViewModel implementationDataTypeRef;

    #endregion Members

    #region Properties

    /// <summary>
    /// Gets the name of the owning data type mapping set
    /// </summary>
    [WrapperProperty]
    public string DataTypeMappingSet
    {
      get
      {
        // Assumes the map's owner implements IIdentifiable; if it does not, the cast throws.
        return ((IIdentifiable)(object)Element.Owner).ShortName.Value;
      }
    }

    /// <summary>
    /// Gets the Assigned Implementation Data Type
    /// </summary>
    [WrapperProperty]
    public IORPropertyDescriptorViewModel AssignedImplementationDataType
    {
      get
      {
        if (implementationDataTypeRef == null)
        {
          // Created lazily and cached; the multi-assign view model also applies an assignment to
          // every selected row of the dialog.
          implementationDataTypeRef = new MultiAssignIdtViewModel(
           Element.ImplementationDataTypeRef,
           DialogViewModel,
           "AssignedImplementationDataType");
        }

        return implementationDataTypeRef;
      }
    }

    #endregion Properties

    #region Methods

    /// <summary>
    /// Cleanups this instance
    /// </summary>
    public override void Dispose()
    {
      // The descriptor is disposed but not set to null, so reading AssignedImplementationDataType
      // after Dispose returns the disposed instance.
      base.Dispose();

      Element = null;
      DialogViewModel = null;

      if (implementationDataTypeRef != null)
      {
        implementationDataTypeRef.Dispose();
      }
    }
    #endregion Methods
  }

}
