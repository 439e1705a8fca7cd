/*
 * Declares the code-behind for a unit dialog view, which only loads its XAML in the constructor.
 */
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.DialogBase.Attributes;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase;
using torneTec.SystemDesk.DomainModel.AUTOSAR.AsamHdo.Units;
using torneTec.SystemDesk.GuiFoundation.Controls.Dialogs;

using LicenseType = torneTec.SystemDesk.Components.LicenseType;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.AsamHdo.Units
{
    public partial class UnitView : BaseView
    {
        public UnitView()
        {
            this.InitializeComponent();
        }
    }
}
