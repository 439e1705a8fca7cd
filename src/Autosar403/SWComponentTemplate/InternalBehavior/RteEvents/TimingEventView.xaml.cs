/*
 * Backs the dialog for a timing RTE event. The view model sets its dialog identifiers in the
 * constructor and exposes the event's period as a nullable double. Writing the period goes through
 * the element's TrySet and reports the returned message as the error state for that property.
 * Changing tabs raises a change notice for every property.
 */
using torneTec.SystemDesk.Components;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.DialogBase.Attributes;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior;
using torneTec.SystemDesk.GuiFoundation.Controls.Dialogs;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.InternalBehavior.RteEvents
{
    public partial class TimingEventView : BaseView
    {
        public TimingEventView()
        {
            this.InitializeComponent();
        }
    }

    [EntityType(typeof(ITimingEvent))]
    [License(LicenseType.BasicPlatformBase)]
    public class TimingEventViewModel : BaseRteEventViewModel<ITimingEvent, TimingEventView>
    {
        #region Constructors

        public TimingEventViewModel()
        {
            this.MainModuleNumber = 101;
            this.SubModuleNumber = 710;
            this.GeneralContextId = 2050;

            this.SpecialDataContextId = 102;
            this.AdvancedContextId = 100;
        }

        #endregion

        /// <summary>
        /// The getter reads the element on every access, so after a rejected TrySet the bound text
        /// shows the stored value rather than what was typed.
        /// </summary>
        public double? Period
        {
            get { return this.Element.Period.Value; }
            set 
            { 
                // TrySet's message text is passed to UpdateErrorState on every write, whether the
                // value was accepted or not. The change notice that follows is raised in both
                // cases as well.
                this.UpdateErrorState(this.Element.Period.TrySet(value).MessageText, () => this.Element.Period);
                this.OnPropertyChanged("Period");
            }
        }

        #region Public methods

        public override void BeforeOpeningDialog()
        {
            base.BeforeOpeningDialog();
        }

        public override void BeforeClosingDialog()
        {
            base.BeforeClosingDialog();
        }

        #endregion

        /// <summary>
        /// An empty property name in a change notice tells WPF bindings that all properties
        /// changed, so every bound field is re-read before the base tab handling runs.
        /// </summary>
        protected override void OnSelectedTabChange()
        {
            this.OnPropertyChanged(string.Empty);
            base.OnSelectedTabChange();
        }

        /// <summary>
        /// Overrides the base hook with an empty body, so runnable property changes trigger no
        /// refresh here.
        /// </summary>
        protected override void RefreshAfterRunnablePropertiesChanged()
        {
            return;
        }

    }
}
