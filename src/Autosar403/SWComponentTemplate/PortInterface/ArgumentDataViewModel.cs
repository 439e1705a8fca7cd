/*
 * Dialog view model for an argument data prototype, editing its type reference, category,
 * direction and server implementation policy. A SwDataDefPropsControlViewModel child is built in
 * BeforeOpeningDialog and disposed in BeforeClosingDialog. Category changes, tab switches and OK
 * clicks are passed on to that child. Members that use the child therefore rely on that
 * open-to-close order.
 */
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.DialogBase.Attributes;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.DataDictionary;
using torneTec.SystemDesk.DomainModel.AUTOSAR.AdaptivePlatform.ApplicationDesign.CppImplementationDataType;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype.AutosarDataPrototypeSubtypes;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface;
using torneTec.SystemDesk.DomainModel.SoftwareSystemHelper;
using torneTec.SystemDesk.GuiFoundation.ViewModels.DescriptorViewModels;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.PortInterface
{
    [EntityType(typeof(IArgumentDataPrototype))]
    [License(torneTec.SystemDesk.Components.LicenseType.Fibex)]
    public class ArgumentDataViewModel : NamedEntityPropertyViewModel<IArgumentDataPrototype, ArgumentDataView>
    {
        public SwDataDefPropsControlViewModel SwDataDefPropsViewModel { get; private set; }
        private ORPropertyDescriptorViewModel<ITypeTref> typeTref;

        /// <summary>
        /// Created on first access and cached in typeTref. The filter rejects a candidate only when
        /// it is an ICppImplementationDataType and the element IsClassic(). For example, a C++
        /// implementation type is hidden for a classic element but offered otherwise.
        /// </summary>
        public ORPropertyDescriptorViewModel<ITypeTref> TypeTref
            => typeTref ?? (typeTref = new ORPropertyDescriptorViewModel<ITypeTref>(
         Element.TypeTref, this, propertyName: nameof(Element.TypeTref),
             filter: tref => !
             (tref is ICppImplementationDataType && Element.IsClassic())));



        public object Categories
        {
            get
            {
                return ApplicationDataTypeInfo.ValidPrimitiveCategories;
            }
        }


        /// <summary>
        /// The setter writes the category to the element and forwards the same value to the child,
        /// which exists only while the dialog is open. It then notifies all properties with an
        /// empty name.
        /// </summary>
        public string SelectedCategory
        {
            get
            {
                return Element.Category.Value;
            }
            set
            {
                Element.TrySetCategory(value);
                SwDataDefPropsViewModel.Category = value;
                OnPropertyChanged("");
            }
        }

        public ArgumentDataViewModel()
        {
            MainModuleNumber = 101;
            SubModuleNumber = 710;
            GeneralContextId = 420;
            SpecialDataContextId = 102;
            AdvancedContextId = 100;
            DialogMinHeight = 400;
        }


        public ArgumentDirectionEnum Direction
        {
            get
            {
                return Element.Direction.Value;
            }
            set
            {
                Element.Direction.TrySet(value);
                OnPropertyChanged();
            }

        }


        public ServerArgumentImplPolicyEnum ServerArgumentImplPolicy
        {
            get
            {
                return Element.ServerArgumentImplPolicy.Value;
            }
            set
            {
                Element.ServerArgumentImplPolicy.TrySet(value);
                OnPropertyChanged();
            }

        }

        /// <summary>
        /// The child is created before the base handler runs and is seeded with the element's
        /// current category.
        /// </summary>
        public override void BeforeOpeningDialog()
        {
            AddEntityPropertyChangedEvent(false);
            SwDataDefPropsViewModel = new SwDataDefPropsControlViewModel(Element, this);
            SwDataDefPropsViewModel.Category = this.SelectedCategory;
            base.BeforeOpeningDialog();
        }

        public override void BeforeClosingDialog()
        {
            // Both disposables are released before the entity change events are switched with
            // true, and the child reference is cleared afterwards.
            if (typeTref != null)
            {
                typeTref.Dispose();
            }

            if (SwDataDefPropsViewModel != null)
            {
                SwDataDefPropsViewModel.Dispose();
            }
            AddEntityPropertyChangedEvent(true);
            SwDataDefPropsViewModel = null;
            base.BeforeClosingDialog();
        }
        /// <summary>
        /// called by View, if selected tab changed
        /// </summary>
        protected override void OnSelectedTabChange()
        {
            base.OnSelectedTabChange();
            this.OnPropertyChanged(""); // notify, to update all visible Properties
            // The child gets the tab change after this view model has notified its own properties.
            if (SwDataDefPropsViewModel != null)
            {
                SwDataDefPropsViewModel.OnSelectedTabChange();
            }
        }


        /// <summary>
        /// Called by view if user pressed OK
        /// </summary>
        protected override void OnOkButtonClicked()
        {
            // Child properties are notified before the base OK handling runs.
            if (SwDataDefPropsViewModel != null)
            {
                SwDataDefPropsViewModel.OnPropertyChanged("");
            }
            base.OnOkButtonClicked();
        }


    }
}
