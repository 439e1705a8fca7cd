/*
 * Contract for one node of a nested value specification shown for editing. Each node has a short
 * label and a scalar, both strings with their own read-only flags, child nodes of the same type in
 * an observable collection for binding, an error flag and an explicit Dispose method.
 */
using System.Collections.ObjectModel;
using System.Windows;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;
using torneTec.SystemDesk.DomainModel.SoftwareSystemHelper;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.CommonStructure.Constants
{
	public interface IValueSpecificationElementWrapper
	{
		string ShortLabel { get; set; }
		string Scalar { get; set; }

		ObservableCollection<IValueSpecificationElementWrapper> SubElements { get; }

		bool IsScalarReadOnly { get; }

		bool IsShortLabelReadOnly { get; }

		bool HasError { get; }

		void Dispose();
	}
}
