/*
 * Presents the attributes of an INvBlockNeeds element for data binding. Each getter reads an
 * attribute's Value or Description through null propagation. Each setter passes the new value to
 * the attribute's TrySet, records the returned message as that property's error state and raises
 * change notification. Every error added, updated or deleted is also forwarded to the owning
 * property view model. NDataSets and Reliability validate against each other, and turning
 * StoreCyclic off clears the cyclic period and, for a block descriptor owner, its timing event
 * references. SetNvBlockNeeds can swap the element later; while it is null, ShowRepairMessage is
 * true.
 */
using System;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Input;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.Components.NvBlockSwComponent;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.ServiceNeeds;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.NvBlockComponent;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;
using torneTec.SystemDesk.GuiFoundation.Helper;
using torneTec.SystemDesk.GuiFoundation.Helper.PropertyChanged;
using torneTec.SystemDesk.GuiFoundation.ViewModels.Dialogs;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.CommonStructure.ServiceNeeds
{
    public class NvBlockNeedsViewModel : BasePropertyChanged
    {

        /// <summary>
        /// ownerNvBlockNeeds may be null; the getters then return null or the enum default, and
        /// ShowRepairMessage is true. ownerView receives every error this model records, and its
        /// concrete type decides whether the timing event members return anything.
        /// </summary>
        public NvBlockNeedsViewModel(INvBlockNeeds ownerNvBlockNeeds, 
            IPropertyViewModel ownerView,
            RelayCommand createNvBlockNeedsCommand)
        {
            this.nvBlockNeeds = ownerNvBlockNeeds;
            this.ownerView = ownerView;
            this.createNvBlockNeedsCommand = createNvBlockNeedsCommand;
        }

        /// <summary>
        /// Pattern shared by the plain properties below: the getter yields null when no element is
        /// set, while the setter dereferences nvBlockNeeds without a null check, so setters may
        /// only run while an element is present.
        /// </summary>
        public bool? CalcRamBlockCrc
        {
            get => nvBlockNeeds?.CalcRamBlockCrc.Value;
            set
            {
                UpdateErrorState(nvBlockNeeds.CalcRamBlockCrc.TrySet(value).MessageText, nameof(CalcRamBlockCrc));
                OnPropertyChanged(nameof(CalcRamBlockCrc));
            }
        }

        public string CalcRamBlockCrcToolTip => nvBlockNeeds?.CalcRamBlockCrc.Description;


        public bool? CheckStaticBlockId
        {
            get => nvBlockNeeds?.CheckStaticBlockId.Value;
            set
            {
                UpdateErrorState(nvBlockNeeds.CheckStaticBlockId.TrySet(value).MessageText, nameof(CheckStaticBlockId));
                OnPropertyChanged(nameof(CheckStaticBlockId));
            }
        }

        public string CheckStaticBlockIdToolTip => nvBlockNeeds?.CheckStaticBlockId.Description;


        public double? CyclicWritingPeriod
        {
            get => nvBlockNeeds?.CyclicWritingPeriod.Value;
            set
            {
                UpdateErrorState(nvBlockNeeds.CyclicWritingPeriod.TrySet(value).MessageText, nameof(CyclicWritingPeriod));
                OnPropertyChanged(nameof(CyclicWritingPeriod));
                // The enabled flag is computed partly from this value, so it is re-announced as
                // well.
                OnPropertyChanged(nameof(CyclicWritingPeriodEnabled));
            }
        }

        /// <summary>
        /// Determines if the control for cyclic writing period is enabled/disabled
        /// </summary>
        public bool CyclicWritingPeriodEnabled => StoreCyclic == true || this.CyclicWritingPeriod != null;


        public string CyclicWritingPeriodToolTip => nvBlockNeeds?.CyclicWritingPeriod.Description;


        public uint? NDataSets
        {
            get => nvBlockNeeds?.NDataSets.Value;
            set
            {
                UpdateErrorState(nvBlockNeeds.NDataSets.TrySet(value).MessageText, nameof(NDataSets));
                // The check reads NDataSets back from the element after TrySet, so a rejected
                // value leaves the stored one in force. Example: with Reliability at
                // ErrorCorrection, setting 2 puts the conflict message on both NDataSets and
                // Reliability, overwriting the TrySet message from the line above; setting 0 or
                // null takes the else branch.
                if ((Reliability == NvBlockNeedsReliabilityEnum.ErrorCorrection) && (this.NDataSets != null) && this.NDataSets.Value > 0u)
                {
                    UpdateErrorState(Properties.Resources.MessageReliabilityCannotBeSetWithErrorCorrection, nameof(NDataSets));
                    UpdateErrorState(Properties.Resources.MessageReliabilityCannotBeSetWithErrorCorrection, nameof(Reliability));
                }
                else
                {
                    // Re-running TrySet with Reliability's own current value recomputes its
                    // message, which replaces a conflict message left on Reliability by an earlier
                    // call of either setter.
                    UpdateErrorState(this.nvBlockNeeds.Reliability.TrySet(this.nvBlockNeeds.Reliability.Value).MessageText, nameof(Reliability));
                }

                // Both sides of the pair are announced because the error state of each may have
                // changed in this call.
                OnPropertyChanged(nameof(Reliability));
                OnPropertyChanged(nameof(NDataSets));

                // Also the Datasets could change, so all dependent properties must change
                OnPropertyChanged(string.Empty);
            }
        }

        public string NDataSetsToolTip => nvBlockNeeds?.NDataSets.Description;


        public uint? NRomBlocks
        {
            get => nvBlockNeeds?.NRomBlocks.Value;
            set
            {
                UpdateErrorState(nvBlockNeeds.NRomBlocks.TrySet(value).MessageText, nameof(NRomBlocks));
                OnPropertyChanged(nameof(NRomBlocks));
            }
        }

        public string NRomBlocksToolTip => nvBlockNeeds?.NRomBlocks.Description;


        public RamBlockStatusControlEnum RamBlockStatusControl
        {
            // Enum getters fall back to the enum's default value instead of null when no element
            // is set, since the property type is not nullable.
            get => nvBlockNeeds?.RamBlockStatusControl.Value ?? default(RamBlockStatusControlEnum);
            set
            {
                UpdateErrorState(nvBlockNeeds.RamBlockStatusControl.TrySet(value).MessageText, nameof(RamBlockStatusControl));
                OnPropertyChanged(nameof(RamBlockStatusControl));
            }
        }

        public string RamBlockStatusControlToolTip => nvBlockNeeds?.RamBlockStatusControl.Description;


        public bool? Readonly_
        {
            get => nvBlockNeeds?.Readonly_.Value;
            set
            {
                UpdateErrorState(nvBlockNeeds.Readonly_.TrySet(value).MessageText, nameof(Readonly_));
                OnPropertyChanged(nameof(Readonly_));
            }
        }

        public string Readonly_ToolTip => nvBlockNeeds?.Readonly_.Description;


        public NvBlockNeedsReliabilityEnum Reliability
        {
            get => nvBlockNeeds?.Reliability.Value ?? default(NvBlockNeedsReliabilityEnum);
            set
            {
                UpdateErrorState(nvBlockNeeds.Reliability.TrySet(value).MessageText, nameof(Reliability));

                // Same rule as in the NDataSets setter, seen from the other side. Reliability is
                // read back after TrySet, so the conflict is flagged only when the element
                // actually holds ErrorCorrection and more than zero data sets. A null or zero
                // NDataSets counts as no conflict.
                if ((Reliability == NvBlockNeedsReliabilityEnum.ErrorCorrection) && (this.NDataSets != null) && this.NDataSets.Value > 0u)
                {
                    UpdateErrorState(Properties.Resources.MessageReliabilityCannotBeSetWithErrorCorrection, nameof(Reliability));
                    UpdateErrorState(Properties.Resources.MessageReliabilityCannotBeSetWithErrorCorrection, nameof(NDataSets));
                }
                else
                {
                    // Revalidates NDataSets with its stored value, so a conflict message set
                    // earlier on it is replaced by the model's own result for that value.
                    UpdateErrorState(this.nvBlockNeeds.NDataSets.TrySet(this.nvBlockNeeds.NDataSets.Value).MessageText, nameof(NDataSets));
                }

                OnPropertyChanged(nameof(NDataSets));
                OnPropertyChanged(nameof(Reliability));

                // Also the Datasets could change, so all dependent properties must change
                OnPropertyChanged(string.Empty);
            }
        }

        public string ReliabilityToolTip => nvBlockNeeds?.Reliability.Description;


        public bool? ResistantToChangedSw
        {
            get => nvBlockNeeds?.ResistantToChangedSw.Value;
            set
            {
                UpdateErrorState(nvBlockNeeds.ResistantToChangedSw.TrySet(value).MessageText, nameof(ResistantToChangedSw));
                OnPropertyChanged(nameof(ResistantToChangedSw));
            }
        }

        public string ResistantToChangedSwToolTip => nvBlockNeeds?.ResistantToChangedSw.Description;


        public bool? RestoreAtStart
        {
            get => nvBlockNeeds?.RestoreAtStart.Value;
            set
            {
                UpdateErrorState(nvBlockNeeds.RestoreAtStart.TrySet(value).MessageText, nameof(RestoreAtStart));
                OnPropertyChanged(nameof(RestoreAtStart));
            }
        }

        public string RestoreAtStartToolTip => nvBlockNeeds?.RestoreAtStart.Description;


        public bool? StoreAtShutdown
        {
            get => nvBlockNeeds?.StoreAtShutdown.Value;
            set
            {
                UpdateErrorState(nvBlockNeeds.StoreAtShutdown.TrySet(value).MessageText, nameof(StoreAtShutdown));
                OnPropertyChanged(nameof(StoreAtShutdown));
            }
        }

        public string StoreAtShutdownToolTip => nvBlockNeeds?.StoreAtShutdown.Description;


        public bool? StoreCyclic
        {
            get => nvBlockNeeds?.StoreCyclic.Value;
            set
            {
                // Any value other than true, including null, turns cyclic storage off and clears
                // the dependent data before StoreCyclic itself is written.
                if (value != true)
                {
                    // Goes through the CyclicWritingPeriod setter, so clearing the period is
                    // validated by TrySet and announced just like a user edit.
                    this.CyclicWritingPeriod = null;
                    // Timing event references live on the block descriptor element, so they are
                    // cleared only when the owner is an NvBlockDescriptorViewModel; with any other
                    // owner only the period is reset.
                    if (this.BlockDescriptorOwner() != null)
                    {
                        this.BlockDescriptorOwner().Element.TimingEventRef.Clear();
                        // The four timing event members delegate to the owner, so bindings on this
                        // object must be told separately that they changed.
                        OnPropertyChanged(nameof(CmdLibraryTimingEvent));
                        OnPropertyChanged(nameof(CmdPropertiesTimingEvent));
                        OnPropertyChanged(nameof(CmdDeleteTimingEvent));
                        OnPropertyChanged(nameof(TimingEvent));
                    }
                }

                UpdateErrorState(nvBlockNeeds.StoreCyclic.TrySet(value).MessageText, nameof(StoreCyclic));
                OnPropertyChanged(nameof(StoreCyclic));
                // CyclicWritingPeriodEnabled follows this value. For example, true enables it, and
                // false disables it unless the element still holds a period because TrySet
                // rejected the null above.
                OnPropertyChanged(nameof(CyclicWritingPeriodEnabled));
            }
        }

        public string StoreCyclicToolTip => nvBlockNeeds?.StoreCyclic.Description;


        public bool? StoreEmergency
        {
            get => nvBlockNeeds?.StoreEmergency.Value;
            set
            {
                UpdateErrorState(nvBlockNeeds.StoreEmergency.TrySet(value).MessageText, nameof(StoreEmergency));
                OnPropertyChanged(nameof(StoreEmergency));
            }
        }

        public string StoreEmergencyToolTip => nvBlockNeeds?.StoreEmergency.Description;


        public bool? StoreImmediate
        {
            get => nvBlockNeeds?.StoreImmediate.Value;
            set
            {
                UpdateErrorState(nvBlockNeeds.StoreImmediate.TrySet(value).MessageText, nameof(StoreImmediate));
                OnPropertyChanged(nameof(StoreImmediate));
            }
        }

        public string StoreImmediateToolTip => nvBlockNeeds?.StoreImmediate.Description;


        public bool? StoreOnChange
        {
            get => nvBlockNeeds?.StoreOnChange.Value;
            set
            {
                UpdateErrorState(nvBlockNeeds.StoreOnChange.TrySet(value).MessageText, nameof(StoreOnChange));
                OnPropertyChanged(nameof(StoreOnChange));
            }
        }

        public string StoreOnChangeToolTip => nvBlockNeeds?.StoreOnChange.Description;


        public bool? UseAutoValidationAtShutDown
        {
            get => nvBlockNeeds?.UseAutoValidationAtShutDown.Value;
            set
            {
                UpdateErrorState(nvBlockNeeds.UseAutoValidationAtShutDown.TrySet(value).MessageText, nameof(UseAutoValidationAtShutDown));
                OnPropertyChanged(nameof(UseAutoValidationAtShutDown));
            }
        }

        public string UseAutoValidationAtShutDownToolTip => nvBlockNeeds?.UseAutoValidationAtShutDown.Description;


        public bool? UseCrcCompMechanism
        {
            get => nvBlockNeeds?.UseCrcCompMechanism.Value;
            set
            {
                UpdateErrorState(nvBlockNeeds.UseCrcCompMechanism.TrySet(value).MessageText, nameof(UseCrcCompMechanism));
                OnPropertyChanged(nameof(UseCrcCompMechanism));
            }
        }

        public string UseCrcCompMechanismToolTip => nvBlockNeeds?.UseCrcCompMechanism.Description;


        public bool? WriteOnlyOnce
        {
            get => nvBlockNeeds?.WriteOnlyOnce.Value;
            set
            {
                UpdateErrorState(nvBlockNeeds.WriteOnlyOnce.TrySet(value).MessageText, nameof(WriteOnlyOnce));
                OnPropertyChanged(nameof(WriteOnlyOnce));
            }
        }

        public string WriteOnlyOnceToolTip => nvBlockNeeds?.WriteOnlyOnce.Description;


        public bool? SelectBlockForFirstInitAll
        {
            get => nvBlockNeeds?.SelectBlockForFirstInitAll.Value;
            set
            {
                UpdateErrorState(nvBlockNeeds.SelectBlockForFirstInitAll.TrySet(value).MessageText, nameof(SelectBlockForFirstInitAll));
                OnPropertyChanged(nameof(SelectBlockForFirstInitAll));
            }
        }

        public string SelectBlockForFirstInitAllToolTip => nvBlockNeeds?.SelectBlockForFirstInitAll.Description;



        public bool? WriteVerification
        {
            get => nvBlockNeeds?.WriteVerification.Value;
            set
            {
                UpdateErrorState(nvBlockNeeds.WriteVerification.TrySet(value).MessageText, nameof(WriteVerification));
                OnPropertyChanged(nameof(WriteVerification));
            }
        }

        public string WriteVerificationToolTip => nvBlockNeeds?.WriteVerification.Description;


        public uint? WritingFrequency
        {
            get => nvBlockNeeds?.WritingFrequency.Value;
            set
            {
                UpdateErrorState(nvBlockNeeds.WritingFrequency.TrySet(value).MessageText, nameof(WritingFrequency));
                OnPropertyChanged(nameof(WritingFrequency));
            }
        }

        public string WritingFrequencyToolTip => nvBlockNeeds?.WritingFrequency.Description;


        public NvBlockNeedsWritingPriorityEnum WritingPriority
        {
            get => nvBlockNeeds?.WritingPriority.Value ?? default(NvBlockNeedsWritingPriorityEnum);
            set
            {
                UpdateErrorState(nvBlockNeeds.WritingPriority.TrySet(value).MessageText, nameof(WritingPriority));
                OnPropertyChanged(nameof(WritingPriority));
            }
        }

        public string WritingPriorityToolTip => nvBlockNeeds?.WritingPriority.Description;

        /// <summary>
        /// Each error override here calls the base first and then the same method on ownerView, so
        /// every error recorded for a control of this model is also registered with the owning view
        /// model.
        /// </summary>
        public override void AddError(string propertyName, string message, Core.Severity errorType = Core.Severity.Error)
        {
            base.AddError(propertyName, message, errorType);
            this.ownerView.AddError(propertyName, message, errorType);
        }

        public override void DeleteError(string propertyName = null)
        {
            base.DeleteError(propertyName);
            this.ownerView.DeleteError(propertyName);
        }

        public override void AddControlValidationError(string propertyName, string message, Core.Severity errorType = Core.Severity.Error)
        {
            base.AddControlValidationError(propertyName, message, errorType);
            this.ownerView.AddControlValidationError(propertyName, message, errorType);
        }

        public override void DeleteControlValidationError(string propertyName)
        {
            base.DeleteControlValidationError(propertyName);
            this.ownerView.DeleteControlValidationError(propertyName);
        }

        /// <summary>
        /// This expression overload is forwarded the same way; the setters in this class use the
        /// string overload below.
        /// </summary>
        public override void UpdateErrorState<T>(string message, Expression<Func<T>> propertyExpression, Core.Severity errorType = Core.Severity.Error)
        {
            base.UpdateErrorState(message, propertyExpression, errorType);
            this.ownerView.UpdateErrorState(message, propertyExpression, errorType);
        }

        public override void UpdateErrorState(string message, string propertyName, Core.Severity errorType = Core.Severity.Error)
        {
            base.UpdateErrorState(message, propertyName, errorType);
            this.ownerView.UpdateErrorState(message, propertyName, errorType);
        }

        /// <summary>
        /// Returns null when the owner is any other IPropertyViewModel; every caller in this class
        /// checks the result or null-propagates it.
        /// </summary>
        private NvBlockDescriptorViewModel BlockDescriptorOwner()
        {
            return this.ownerView as NvBlockDescriptorViewModel;
        }

        /// <summary>
        /// The timing event members pass straight through to the block descriptor owner and are
        /// null when there is no such owner.
        /// </summary>
        public ICommand CmdDeleteTimingEvent => this.BlockDescriptorOwner()?.CmdDeleteTimingEvent;


        public ICommand CmdLibraryTimingEvent => this.BlockDescriptorOwner()?.CmdLibraryTimingEvent;


        public string TimingEvent => this.BlockDescriptorOwner()?.TimingEvent;


        public ICommand CmdPropertiesTimingEvent => this.BlockDescriptorOwner()?.CmdPropertiesTimingEvent;


        /// <summary>
        /// Collapses the timing event controls for owners that are not block descriptors, where the
        /// commands above are null.
        /// </summary>
        public Visibility LibraryTimingEventVisible => this.BlockDescriptorOwner() == null ? Visibility.Collapsed : Visibility.Visible;


        /// <summary>
        /// True exactly while no element is set; ShowContent is its inverse, so the two flags are
        /// never equal.
        /// </summary>
        public bool ShowRepairMessage => this.nvBlockNeeds == null;

        public bool ShowContent => !ShowRepairMessage;

        /// <summary>
        /// Returned unchanged from the constructor argument.
        /// </summary>
        public ICommand CreateNvBlockNeedsCommand => createNvBlockNeedsCommand;

        /// <summary>
        /// Replaces the element but announces only the two visibility flags, so the other bound
        /// properties keep showing old values until Refresh or another all-properties notification.
        /// </summary>
        internal void SetNvBlockNeeds(INvBlockNeeds value)
        {
            this.nvBlockNeeds = value;
            this.OnPropertyChanged(nameof(ShowRepairMessage));
            this.OnPropertyChanged(nameof(ShowContent));
        }

        internal void Refresh()
        {
            // An empty property name tells WPF bindings that every property of this object
            // changed, so all values, tooltips and flags are re-read.
            OnPropertyChanged("");
        }

        #region Members

        /// <summary>
        /// Not readonly because SetNvBlockNeeds can replace it; may be null.
        /// </summary>
        private INvBlockNeeds nvBlockNeeds;
        /// <summary>
        /// Target of every forwarded error call and, when it is an NvBlockDescriptorViewModel,
        /// source of the timing event members.
        /// </summary>
        private readonly IPropertyViewModel ownerView;
        private readonly RelayCommand createNvBlockNeedsCommand;
        #endregion Members
    }
}
