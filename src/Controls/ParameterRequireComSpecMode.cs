/*
 * Supplies the grid rows for parameter require com specs. AddPort takes a port whose interface is
 * a parameter interface and adds one ParameterRequireComSpecRowWrapper per parameter, in the
 * interface's order, to the inherited elements list, each tied to the owner view. The
 * interface-element column header comes from the parameter resource string.
 */
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.GuiFoundation.Helper;
using DevExpress.Xpf.Grid;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.Components.PortPrototype;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Communication;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.Constants;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Properties;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Controls
{
	internal class ParameterRequireComSpecMode : ComSpecMode
	{
		#region Constructor

		public ParameterRequireComSpecMode(ComSpecGridControlViewModel view)
			: base(view)
		{
		}
		#endregion

		#region overrides
		internal override void AddPort(IPortPrototype port)
		{
			// The as-cast expects a parameter interface on the port; a port with several
			// parameters yields that many rows.
			foreach (IParameterDataPrototype p in (port.GetInterface() as IParameterInterface).Parameters)
			{
				AddWrapperForInterfaceElement(port, p);
			}
		}
		#endregion

		#region helpers

		private void AddWrapperForInterfaceElement(IPortPrototype port, IParameterDataPrototype operation)
		{
				// The row looks up its own com spec for the parameter when it is constructed.
				elements.Add(new ParameterRequireComSpecRowWrapper(port, operation, ownerView));
		}
		internal override string GetInterfaceElementHeader()
		{
			return Properties.Resources.ColumnHeaderParameter;
		}

		#endregion
	}

}
