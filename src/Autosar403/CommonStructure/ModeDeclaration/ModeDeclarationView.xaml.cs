using System.Windows;
using System.Windows.Controls;

using torneTec.SystemDesk.GuiFoundation.Controls.Dialogs;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.CommonStructure.ModeDeclaration
{
	/// <summary>
	/// Interaction logic for ModeDeclarationView.xaml
	/// </summary>
	public partial class ModeDeclarationView : BaseView
	{
		/// <summary>
		/// [Standard constructor]
		/// </summary>
		public ModeDeclarationView() : base()
		{
			// Builds the view from its XAML, which hosts the shared named entity control.
			this.InitializeComponent();
		}
	}
}
