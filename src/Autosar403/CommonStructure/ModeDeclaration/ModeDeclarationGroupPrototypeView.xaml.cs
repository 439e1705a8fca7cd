/*
 * Code-behind for the WPF view of the mode declaration group prototype dialog. Its constructor
 * runs the BaseView constructor and then loads the controls declared in the matching XAML.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media.Animation;

using torneTec.SystemDesk.GuiFoundation.Controls.Dialogs;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.CommonStructure.ModeDeclaration
{
	/// <summary>
	/// Interaction logic for ModeDeclarationGroupPrototypeView.xaml
	/// </summary>
	public partial class ModeDeclarationGroupPrototypeView : BaseView
	{
		#region constructor [ModeDeclarationGroupPrototypeView]

		/// <summary>
		/// [Standard constructor]
		/// </summary>
		public ModeDeclarationGroupPrototypeView() : base()
		{
			// InitializeComponent builds the controls declared in the XAML file; without it the
			// view would show no content.
			this.InitializeComponent();
		}

		#endregion
	}
}
