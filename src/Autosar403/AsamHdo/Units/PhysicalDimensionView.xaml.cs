/*
 * Supplies the property dialog for a physical dimension entity. PhysicalDimensionView is the bare
 * view. PhysicalDimensionViewModel is tied by attributes to IPhysicalDimension and the Autosar403
 * license, and exposes the seven base-quantity exponents of Element for editing. Each setter
 * writes through TrySet and then raises a notification. The open and close hooks call
 * AddEntityPropertyChangedEvent with false and true before running the base hooks.
 */
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.DialogBase.Attributes;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase;
using torneTec.SystemDesk.DomainModel.AUTOSAR.AsamHdo.Units;
using torneTec.SystemDesk.GuiFoundation.Controls.Dialogs;

using LicenseType = torneTec.SystemDesk.Components.LicenseType;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.AsamHdo.Units
{
    public partial class PhysicalDimensionView : BaseView
    {
        public PhysicalDimensionView()
        {
            this.InitializeComponent();
        }
    }

    [EntityType(typeof(IPhysicalDimension))]
    [License(LicenseType.Autosar403)]
    public class PhysicalDimensionViewModel : NamedEntityPropertyViewModel<IPhysicalDimension, PhysicalDimensionView>
    {
        /// <summary>
        /// Null when the element holds no exponent. The notification is raised whatever TrySet
        /// returns, so bound views re-read the getter and show what Element now holds.
        /// </summary>
        public double? LengthExp
        {
            get { return Element.LengthExp.Value; }
            set { Element.LengthExp.TrySet(value); OnPropertyChanged("LengthExp"); }
        }

        public double? MassExp
        {
            get { return Element.MassExp.Value; }
            set { Element.MassExp.TrySet(value); OnPropertyChanged("MassExp"); }
        }

        public double? TimeExp
        {
            get { return Element.TimeExp.Value; }
            set { Element.TimeExp.TrySet(value); OnPropertyChanged("TimeExp"); }
        }

        public double? CurrentExp
        {
            get { return Element.CurrentExp.Value; }
            set { Element.CurrentExp.TrySet(value); OnPropertyChanged("CurrentExp"); }
        }

        public double? TemperatureExp
        {
            get { return Element.TemperatureExp.Value; }
            set { Element.TemperatureExp.TrySet(value); OnPropertyChanged("TemperatureExp"); }
        }

        public double? MolarAmountExp
        {
            get { return Element.MolarAmountExp.Value; }
            set { Element.MolarAmountExp.TrySet(value); OnPropertyChanged("MolarAmountExp"); }
        }

        public double? LuminousIntensityExp
        {
            get { return Element.LuminousIntensityExp.Value; }
            set { Element.LuminousIntensityExp.TrySet(value); OnPropertyChanged("LuminousIntensityExp"); }
        }


        /// <summary>
        /// Module numbers and context ids for the base dialog, followed by a minimum dialog size of
        /// 705 wide by 510 high.
        /// </summary>
        public PhysicalDimensionViewModel()
        {
            this.MainModuleNumber = 101;
            this.SubModuleNumber = 710;
            this.GeneralContextId = 300;
            this.SpecialDataContextId = 102;
            this.AdvancedContextId = 100;
            this.DialogMinHeight = 510;
            this.DialogMinWidth = 705;
        }

        /// <summary>
        /// Passes false before the base opening logic runs; BeforeClosingDialog makes the matching
        /// call with true.
        /// </summary>
        public override void BeforeOpeningDialog()
        {
            this.AddEntityPropertyChangedEvent(false);
            base.BeforeOpeningDialog();
        }

        public override void BeforeClosingDialog()
        {
            this.AddEntityPropertyChangedEvent(true);
            base.BeforeClosingDialog();
        }
    }
}
