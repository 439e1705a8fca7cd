/*
 * Defines the dialog view and view model for an exclusive area, and maps its ApiPrinciple onto the
 * exclusive area policies held by the owning internal behavior instead of onto the area itself.
 * The owner is treated as an SWC internal behavior when it is one, and otherwise as a BSW internal
 * behavior; each lookup matches policies whose ExclusiveAreaRef points at this element. Reading
 * returns the first matching policy's value, or NOTSET when there is none. Writing a real value
 * creates a policy on demand, while writing NOTSET clears matching policies and deletes those that
 * hold nothing else.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.DialogBase.Attributes;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase;
using torneTec.SystemDesk.DomainModel.AUTOSAR;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.InternalBehavior;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior;
using torneTec.SystemDesk.DomainModel.AUTOSAR.BswModuleTemplate.BswBehavior;
using torneTec.SystemDesk.DomainModel.EntityFoundation;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.GuiFoundation.Controls.Dialogs;
using torneTec.SystemDesk.GuiFoundation.ViewModels.DescriptorViewModels;
using torneTec.SystemDesk.GuiFoundation.ViewModels.Dialogs;
using System.Linq;
using torneTec.SystemDesk.Components;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.InternalBehavior.ExclusiveArea
{
    public partial class ExclusiveAreaView : BaseView
    {
        public ExclusiveAreaView()
        {
            this.InitializeComponent();
        }
    }



    /// <summary>
    /// Provides the view model for the dialog.
    /// </summary>
    [EntityType(typeof(IExclusiveArea))]
    [License(LicenseType.BasicDialogs)]
    public class ExclusiveAreaViewModel : NamedEntityPropertyViewModel<IExclusiveArea, ExclusiveAreaView>
    {
        public ExclusiveAreaViewModel()
        {
            /// <summary> AUTOSAR_MMOD_REFS_EXCLUSIVEAREA </summary>
            MainModuleNumber = 101;
            /// <summary> AUTOSAR_SMOD_REFS_IMPLAREA </summary>
            SubModuleNumber = 710;
            /// <summary> AUTOSAR_CTI_EXCLUSIVEAREA_GENERAL </summary>
            GeneralContextId = 750;
            /// <summary> AUTOSAR_CTI_EXCLUSIVEAREA_SDATA </summary>
            SpecialDataContextId = 102;
            /// <summary> AUTOSAR_CTI_EXCLUSIVEAREA_ADVANCED </summary>
            AdvancedContextId = 100;
        }

        /// <summary>
        /// Actions to be performed before opening the dialog.
        /// </summary>
        public override void BeforeOpeningDialog()
        {
            this.AddEntityPropertyChangedEvent();
            base.BeforeOpeningDialog();
        }

        /// <summary>
        /// Actions to be performed before closing the dialog.
        /// </summary>
        public override void BeforeClosingDialog()
        {
            this.AddEntityPropertyChangedEvent(@remove: true);
            base.BeforeClosingDialog();
        }

        private void AddEntityPropertyChangedEvent(bool @remove = false)
        {
        }
        /// <summary>
        /// Setting NOTSET clears the principle instead of storing it, so no policy is created just
        /// to hold an empty value.
        /// </summary>
        public ApiPrincipleEnum ApiPrinciple
        {
            set
            {
                if (value == ApiPrincipleEnum.NOTSET)
                {
                    DeleteAllEmptySwcExclusiveAreaPolicys();
                }
                else
                {
                    CreateOrGetSwcExclusiveAreaPolicyAndSetApiPrinciple(value);
                }
            }

            get
            {
                if (Element.Owner is ISwcInternalBehavior ib)
                {
                    // Only the first policy referencing this area is consulted; with no match the
                    // null-conditional chain falls back to NOTSET.
                    var item = ib.ExclusiveAreaPolicys.FirstOrDefault(i => i.ExclusiveAreaRef.Value == Element);
                    return item?.ApiPrinciple.Value ?? ApiPrincipleEnum.NOTSET;
                }
                else
                {
                    // Any owner that is not an SWC internal behavior is read as a BSW internal
                    // behavior, with the same lookup.
                    var item = (Element.Owner as IBswInternalBehavior).ExclusiveAreaPolicys.FirstOrDefault(i => i.ExclusiveAreaRef.Value == Element);
                    return item?.ApiPrinciple.Value ?? ApiPrincipleEnum.NOTSET;
                }
            }
        }

        private void DeleteAllEmptySwcExclusiveAreaPolicys()
        {
            if (Element.Owner is ISwcInternalBehavior ib)
            {
                // ToArray takes a snapshot of the matching policies so deleting some of them does
                // not change the sequence being iterated.
                foreach (var item in ib.ExclusiveAreaPolicys.Where(x => x.ExclusiveAreaRef.Value == Element).ToArray())
                {
                    // A policy is removed only when it has no VariationPoint, a null or empty S
                    // and no T; for example a policy whose S is set survives and only has its
                    // ApiPrinciple reset to NOTSET, so the getter then reports NOTSET.
                    if (item.VariationPoint.Value == null && string.IsNullOrEmpty(item.S.Value) && item.T.Value == null)
                    {
                        item.Delete();
                    }
                    else
                    {
                        item.ApiPrinciple.Set(ApiPrincipleEnum.NOTSET);
                    }
                }
            }
            else
            {
                // Same cleanup for a BSW owner; unlike setting a value, every matching policy is
                // processed here, not just the first.
                foreach (var item in (Element.Owner as IBswInternalBehavior).ExclusiveAreaPolicys.Where(x => x.ExclusiveAreaRef.Value == Element).ToArray())
                {
                    if (item.VariationPoint.Value == null && string.IsNullOrEmpty(item.S.Value) && item.T.Value == null)
                    {
                        item.Delete();
                    }
                    else
                    {
                        item.ApiPrinciple.Set(ApiPrincipleEnum.NOTSET);
                    }
                }
            }
        }

        private void CreateOrGetSwcExclusiveAreaPolicyAndSetApiPrinciple(ApiPrincipleEnum value)
        {
            if (Element.Owner is ISwcInternalBehavior ib)
            {
                // Reuses the first existing policy for this area so repeated sets update one entry
                // instead of adding another.
                var item = ib.ExclusiveAreaPolicys.FirstOrDefault(i => i.ExclusiveAreaRef.Value == Element);
                if (item == null)
                {
                    item = ib.ExclusiveAreaPolicys.AddNew(false);
                    // The new policy is pointed at this area before the value is stored, so later
                    // lookups by ExclusiveAreaRef find it.
                    item.ExclusiveAreaRef.Set(Element);
                }
                item.ApiPrinciple.Set(value);
            }
            else
            {
                var item = (Element.Owner as IBswInternalBehavior).ExclusiveAreaPolicys.FirstOrDefault(i => i.ExclusiveAreaRef.Value == Element);
                if (item == null)
                {
                    // BSW owner counterpart: a policy is created and linked only when none
                    // references this area yet.
                    item = (Element.Owner as IBswInternalBehavior).ExclusiveAreaPolicys.AddNew(false);
                    item.ExclusiveAreaRef.Set(Element);
                }
                item.ApiPrinciple.Set(value);
            }
        }
    }
}
