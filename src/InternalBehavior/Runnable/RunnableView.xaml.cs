/*
 * Code-behind for the runnable view; its constructor only loads the XAML-defined layout through
 * InitializeComponent.
 */
using torneTec.SystemDesk.GuiFoundation.Controls.Dialogs;
using System.Windows;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.InternalBehavior.Runnable
{
    /// <summary>
    /// Interaction logic for RunnableView.xaml
    /// </summary>
    public partial class RunnableView : BaseView
    {
		public RunnableView()
		{
			InitializeComponent();
		}
    }
}
