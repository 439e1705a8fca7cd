using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype.DataTypeMapSubtypes;
using torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;
using torneTec.SystemDesk.GuiFoundation.ViewModels.Dialogs;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.DataType
{
  /// <summary>
  /// The view model for IDT assignment
  /// </summary>
  public class MultiAssignAdtViewModel
    : GuiFoundation.ViewModels.DescriptorViewModels.ORPropertyDescriptorViewModel
      <IImplementationDataTypeRef>
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="MultiAssignAdtViewModel" /> class.
    /// </summary>
    /// <param name="descriptor">
    /// The descriptor
    /// </param>
    /// <param name="dialogViewModel">
    /// The dialog ViewModel
    /// </param>
    /// <param name="propertyName">
    /// Name of the property
    /// </param>
    public MultiAssignAdtViewModel(IARPropertyDescriptor<IImplementationDataTypeRef> descriptor,
                                   IBaseViewModel dialogViewModel,
                                   string propertyName)
      : base(descriptor, dialogViewModel, propertyName)
    {
    }

    /// <summary>
    /// Performs any type assignment
    /// </summary>
    /// <param name="obj">Not used</param>
    protected override void SelectType(object obj)
    {
      // The base first assigns the chosen type to this row; the loop then copies that value to
      // every selected row.
      base.SelectType(obj);

      // Throws InvalidCastException when the owning dialog is not a DataTypeMappingSetViewModel.
      foreach (DataTypeMapWrapper mapWrapper in ((DataTypeMappingSetViewModel)this.DialogViewModel).DataTypeMaps.SelectedElements)
      {
        mapWrapper.Element.ImplementationDataTypeRef.TrySet(Descriptor.Value);
        // An empty property name tells bindings that every property of the row changed.
        mapWrapper.OnPropertyChanged("");
      }
    }

    /// <summary>
    /// Performs any type deletion
    /// </summary>
    /// <param name="obj">Not used</param>
    protected override void DeleteType(object obj)
    {
      // The base clears this row's reference; the loop then clears every selected row.
      base.DeleteType(obj);

      foreach (DataTypeMapWrapper mapWrapper in ((DataTypeMappingSetViewModel)this.DialogViewModel).DataTypeMaps.SelectedElements)
      {
        mapWrapper.Element.ImplementationDataTypeRef.TrySet(null);
        mapWrapper.OnPropertyChanged("");
      }
    }
  }
}
