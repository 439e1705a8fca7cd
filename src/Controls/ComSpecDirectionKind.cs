using System.Windows;
using DevExpress.Xpf.Grid;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Controls;
using torneTec.SystemDesk.DomainModel.SoftwareSystemHelper;
using torneTec.SystemDesk.GuiFoundation.ViewModels.Dialogs;
#if USE_NEW_TREELIST
using TreeListColumn = DevExpress.Xpf.Grid.TreeListColumn;
using TreeListView = DevExpress.Xpf.Grid.TreeListView;
#endif

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Controls
{
	/// <summary>
	/// The direction of a Com specification
	/// </summary>
	internal enum ComSpecDirectionKind
	{
		Provided = 0,
		Required = 1,
		ProvidedRequired = 2
	}
}
