/*
 * Property view model over an IConstantValueHelper that can be cloned and that reads and writes
 * table entries as doubles by integer index.
 */
using System;
using System.Linq.Expressions;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase;
using torneTec.SystemDesk.DomainModel.SoftwareSystemHelper;
using torneTec.SystemDesk.GuiFoundation.ViewModels.Dialogs;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.CommonStructure.Constants
{
	internal interface IValueSpecificationViewModel: IPropertyViewModel<IConstantValueHelper>, ICloneable
	{
		double GetTableValue(int index);

		void SetTableValue(int index, double value);
	}
}
