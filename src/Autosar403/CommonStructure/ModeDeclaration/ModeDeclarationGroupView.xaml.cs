using torneTec.SystemDesk.GuiFoundation.Controls.Dialogs;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.CommonStructure.ModeDeclaration
{
	/// <summary>
	/// Interaction logic for ModeDeclarationGroupView.xaml
	/// </summary>
	public partial class ModeDeclarationGroupView : BaseView
	{
		/// <summary>
		/// [Standard constructor]
		/// </summary>
		public ModeDeclarationGroupView() : base()
		{
			// Builds the view from its XAML, which hosts the shared named entity control.
			this.InitializeComponent();
		}
	}
}
