/*
 * Code-behind for the DependencyOnArtifact dialog view, which loads its XAML layout and turns a
 * double-click on the engineering object into running the view model's file-open command.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using torneTec.SystemDesk.GuiFoundation.Controls.Dialogs;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.InternalBehavior.Code;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.DialogBase.Attributes;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.InternalBehavior;
using torneTec.SystemDesk.GuiFoundation.Controls;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.InternalBehavior.DependencyOnArtifact
{
    /// <summary>
    /// Interaction logic for DependencyOnArtifact.xaml
    /// </summary>
    public partial class DependencyOnArtifactView : BaseView {
        /// <summary>
        /// Initializes a new instance of the <see cref="DependencyOnArtifactView"/> class.
        /// </summary>
        public DependencyOnArtifactView() {
            InitializeComponent();
        }

        private void EngineeringObjectOnMouseDoubleClick(object sender, MouseButtonEventArgs e) {
            // The pattern match skips the call when the DataContext is not this view model, and
            // CanExecute is checked first so the command only runs when it is currently allowed.
            if (DataContext is DependencyOnArtifactViewModel viewModel && viewModel.FileAttributeOpenCommand.CanExecute(null)) {
                viewModel.FileAttributeOpenCommand.Execute(null);
            }
        }
    }
}
