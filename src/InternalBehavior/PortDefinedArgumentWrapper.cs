/*
 * Presents a port-defined argument value as an image, a data-type view model and a readable value
 * string. The data-type view model is built lazily on the first read of DataType from the
 * element's ValueTypeTref and DialogViewModel, then reused on later reads. Dispose releases that
 * view model and then runs base cleanup.
 */
using System;

using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.Constants;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls;
using torneTec.SystemDesk.GuiFoundation.ViewModels.DescriptorViewModels;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.ImplementationDataTypes;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.InternalBehavior
{
	/// <summary>
	/// PortDefinedArgumentWrapper
	/// </summary>
	public class PortDefinedArgumentWrapper : ElementWrapperBase<IPortDefinedArgumentValue>
  {
    /// <summary>
    /// Stays null until DataType is first read. This wrapper owns the view model and releases it in
    /// Dispose.
    /// </summary>
    private ORPropertyDescriptorViewModel<IImplementationDataType> dataType = null;

		//-------------------------------------------------------------------------
    [WrapperProperty(Header = "")]
    public System.Windows.Media.ImageSource Image
    {
      get { return Element.ActualWpfImage.Source; }
    }

    [WrapperProperty(Header = "Data Type")]
    public IORPropertyDescriptorViewModel DataType
    {
      get
      {
        if (dataType == null)
        {
          // Built once from the value-type descriptor, so every later read of DataType returns
          // this same instance.
          dataType = new ORPropertyDescriptorViewModel<IImplementationDataType>(Element.ValueTypeTref, DialogViewModel, "DataType");
        }
        return dataType;
      }
    }

		[WrapperProperty]
		public string Value
		{
			get
			{
				IPropertyDescriptor<IValueSpecification> value = Element.Value;
				// Covers both a missing descriptor and a descriptor with no value; either case
				// gives string.Empty.
				if (value == null || value.Value == null)
				{
					return string.Empty;
				}
				// ReadableString supplies the displayed text for the value specification.
				return value.Value.ReadableString();

			}
    }
    //-------------------------------------------------------------------------
    public override void Dispose()
    {
      // The view model exists only if DataType was read, hence the null check.
      if (dataType != null)
      {
        dataType.Dispose();
      }
      // Base cleanup runs last, after the owned view model has been released.
      base.Dispose();
    }
	}// class PortDefinedArgumentWrapper
} // namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.InternalBehavior
