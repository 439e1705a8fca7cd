/*
 * Exposes the strongest internal and physical lower and upper limits of a data constraint element
 * as four editable strings for the dialog view. Each getter renders the element's strongest limit
 * through ReadableContent, or gives an empty string when that limit is absent. Each setter passes
 * the typed text unchanged to the matching TrySet method on the element, which decides whether the
 * text is taken. When the user changes tabs, the view model tells its bindings that every property
 * changed, so all four limits are read again from the element.
 */
using torneTec.SystemDesk.Components;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.DialogBase.Attributes;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase;
using torneTec.SystemDesk.DomainModel.AUTOSAR.AsamHdo.Constraints;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.DataConstraints
{
    /// <summary>
    /// Base view model for <see cref="IDataConstr"/> for <see cref="DataConstrView"/>.
    /// </summary>
    [EntityType(typeof(IDataConstr))]
    [License(LicenseType.SystemDeskPro)]
    public class DataConstrViewModel : NamedEntityPropertyViewModel<IDataConstr, DataConstrView>
    {
        public string InternalConstrsLowerLimit
        {
            get
            {
                // A missing strongest internal minimum shows as an empty field rather than null;
                // the other three getters follow the same pattern.
                return this.Element.StrongestInternalMin != null ? this.Element.StrongestInternalMin.ReadableContent() : string.Empty;
            }

            set
            {
                // The raw text goes straight to the element and the result of
                // TrySetStrongestInternalMin is not checked here, so parsing and acceptance happen
                // entirely inside the element.
                this.Element.TrySetStrongestInternalMin(value);
            }
        }

        public string InternalConstrsUpperLimit
        {
            get
            {
                return this.Element.StrongestInternalMax != null ? this.Element.StrongestInternalMax.ReadableContent() : string.Empty;
            }

            set
            {
                this.Element.TrySetStrongestInternalMax(value);
            }
        }

        public string PhysConstrsLowerLimit
        {
            get
            {
                return this.Element.StrongestPhysMin != null ? this.Element.StrongestPhysMin.ReadableContent() : string.Empty;
            }

            set
            {
                this.Element.TrySetStrongestPhysMin(value);
            }
        }

        public string PhysConstrsUpperLimit
        {
            get
            {
                return this.Element.StrongestPhysMax != null ? this.Element.StrongestPhysMax.ReadableContent() : string.Empty;
            }

            set
            {
                this.Element.TrySetStrongestPhysMax(value);
            }
        }




        /// <summary>
        /// Initializes a new instance of the <see cref="DataConstrViewModel"/> class.
        /// </summary>
        public DataConstrViewModel() : base()
        {
            // The 101 and 710 pair set here is the same pair passed as the first two numbers to
            // every RawMessage.CreateMessage call in SoftwareSystemsMessages.
            this.MainModuleNumber = 101;
            this.SubModuleNumber = 710;
            this.GeneralContextId = 240;
            this.SpecialDataContextId = 102;
            this.AdvancedContextId = 100;
            this.DialogMinHeight = 495;
        }

        /// <summary>
        /// Called when [selected tab change].
        /// </summary>
        protected override void OnSelectedTabChange()
        {
            // The base handling runs first, so the tab switch is complete before the bindings are
            // refreshed.
            base.OnSelectedTabChange();
            // An empty property name is the WPF convention for "all properties changed", so the
            // four limit strings are fetched again for the newly shown tab.
            this.OnPropertyChanged("");
        }
    }
}
