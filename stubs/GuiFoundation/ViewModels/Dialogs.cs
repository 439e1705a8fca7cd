// Stand-in for the host application's dialog foundation (torneTec.SystemDesk.GuiFoundation): not part of this project.
using System.ComponentModel;
using System.Windows.Controls;

namespace torneTec.SystemDesk.GuiFoundation.Controls.Dialogs
{
    /// <summary>The view of a property dialog; the host shows it with its view model as DataContext.</summary>
    public partial class BaseView : UserControl
    {
    }
}

namespace torneTec.SystemDesk.GuiFoundation.ViewModels.Dialogs
{
    /// <summary>What the host calls on a dialog's view model.</summary>
    public partial interface IViewModel : INotifyPropertyChanged
    {
        /// <summary>The element the host hands to the dialog.</summary>
        object Entity { get; set; }

        void BeforeOpeningDialog();

        void BeforeClosingDialog();

        /// <summary>Makes the dialog's view with this view model as its DataContext.</summary>
        object CreateView();
    }

    public partial interface IBaseViewModel : IViewModel
    {
        bool IsReadOnly { get; }

        void UpdateErrorState(string message, string propertyName, torneTec.SystemDesk.Core.Severity errorType = torneTec.SystemDesk.Core.Severity.Error);
    }
}
