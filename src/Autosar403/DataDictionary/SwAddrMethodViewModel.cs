/*
 * View model that binds an ISwAddrMethod element to SwAddrMethodView. Most properties read and
 * write the element directly, then raise change notifications so the view rereads it. Options also
 * keeps the last text entered, so text the element did not store stays visible.
 * BeforeOpeningDialog fills that cached text before base setup runs, and tab changes refresh Desc
 * and Options.
 */
using System.Collections.Specialized;
using torneTec.SystemDesk.Components;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.DialogBase.Attributes;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase;
using torneTec.SystemDesk.DomainModel.AUTOSAR;
using torneTec.SystemDesk.DomainModel.AUTOSAR.DataDictionary;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.DataDictionary
{
    [EntityType(typeof(ISwAddrMethod))]
    [License(LicenseType.Autosar)]
    public partial class SwAddrMethodViewModel : NamedEntityPropertyViewModel<ISwAddrMethod, SwAddrMethodView>
    {
        /// <summary>
        /// Last options text entered or read from the element. Options falls back to it when the
        /// element's readable options are null or empty.
        /// </summary>
        private string options;

        public MemoryAllocationKeywordPolicyTypeEnum MemoryAllocationKeywordPolicy
        {
            get
            {
                return Element.MemoryAllocationKeywordPolicy.Value;
            }
            set
            {
                // The notification is raised after the write attempt, so the view rereads whatever
                // value the element now holds.
                Element.MemoryAllocationKeywordPolicy.TrySet(value);
                OnPropertyChanged(nameof(MemoryAllocationKeywordPolicy));
            }
        }

        public string Options
        {
            get
            {
                // For example, if the element has no options and the user types text that
                // TrySetOptions rejects, the typed text is still returned, so the field does not
                // clear itself.
                if (string.IsNullOrEmpty(SwAddrMethodExtension.ReadableOptions(Element)))
                {
                    return options;
                }

                return SwAddrMethodExtension.ReadableOptions(Element);
            }

            set
            {
                // The message from TrySetOptions goes to the error state under the key "Options".
                // The raw value is then cached, whether or not the element accepted it.
                UpdateErrorState(SwAddrMethodExtension.TrySetOptions(this.Element, value).MessageText, "Options");
                options = value;
                OnPropertyChanged(nameof(Options));
            }
        }

        public string SectionInitializationPolicy
        {
            get
            {
                return Element.SectionInitializationPolicy.Value;
            }

            set
            {
                ElementCheckResult check = Element.SectionInitializationPolicy.TrySet(value);

                // The check result converts to a boolean. On success any earlier error for this
                // property is removed; otherwise the check's message is recorded under the same
                // key.
                if (check)
                {
                    DeleteError("SectionInitializationPolicy");
                }
                else
                {
                    AddError("SectionInitializationPolicy", check.MessageText);
                }

                OnPropertyChanged(nameof(SectionInitializationPolicy));
            }
        }

        public MemorySectionTypeEnum SectionType
        {
            get
            {
                return Element.SectionType.Value;
            }

            set
            {
                Element.SectionType.TrySet(value);
                OnPropertyChanged(nameof(SectionType));
            }
        }

        public SwAddrMethodViewModel()
        {
            // Sets this dialog's module and context identifiers, and a minimum dialog height of
            // 490.
            MainModuleNumber = 101;
            SubModuleNumber = 710;
            GeneralContextId = 320;
            SpecialDataContextId = 102;
            AdvancedContextId = 100;
            DialogMinHeight = 490;
        }

        public override void BeforeOpeningDialog()
        {
            // Seeds the cache from the element before the base opening logic runs.
            options = SwAddrMethodExtension.ReadableOptions(Element);
            AddEntityPropertyChangedEvent(false);
            base.BeforeOpeningDialog();
        }

        public override void BeforeClosingDialog()
        {
            AddEntityPropertyChangedEvent(true);
            base.BeforeClosingDialog();
        }

        protected override void OnSelectedTabChange()
        {
            base.OnSelectedTabChange();
            OnPropertyChanged(nameof(Desc));
            OnPropertyChanged(nameof(Options));
        }

        private void OptionsOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            options = SwAddrMethodExtension.ReadableOptions(Element);
        }
    }
}
