/*
 * Base view-model wrapper for one mapping row, plus a read-only wrapper for port interface
 * mappings. A drop, a property edit or a delete notifies the owning dialog view model, which is
 * reached through GetOwner. The owner then refreshes its unmapped-element lists and all wrench
 * icons, and the row raises change notification for the side that changed. The wrench tooltip is
 * built lazily: first from the two reference states, then from the owner's filter interfaces, and
 * last from the subclass checks for multiple mappings. An empty tooltip hides the wrench icon.
 */
using System;
using System.Drawing;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;
using torneTec.SystemDesk.GuiFoundation.Helper;
using torneTec.SystemDesk.GuiFoundation.ViewModels.Dialogs;

#pragma warning disable 66

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.PortInterfaceMapping
{
    /// <summary>
    /// TBaseElement is the wrapped domain element. Subclasses supply the reference states and the
    /// multiple-mapping checks.
    /// </summary>
    public abstract class MappingWrapperBase<TBaseElement> : ElementWrapperBase<TBaseElement>, IAcceptMappingElementDrop
        where TBaseElement : class
    {
        /// <summary>
        /// Created on first access of CmdShowProperties and disposed in Dispose.
        /// </summary>
        internal RelayCommand cmdShowProperties;

        /// <summary>
        /// A null value means "not yet computed". After a refresh it holds a string, possibly
        /// empty, so the getter does not recompute it.
        /// </summary>
        private string wrenchText;

        /// <summary>
        /// Expected to gather the reference states and call the three-argument overload, which sets
        /// WrenchIconToolTip.
        /// </summary>
        internal abstract void RefreshWrench();
        /// <summary>
        /// Each check receives the tooltip built so far and returns it, possibly extended. The
        /// first-side check runs before the second-side check.
        /// </summary>
        internal abstract string CheckFirstMultipleMappings(string result);

        internal abstract string CheckSecondMultipleMappings(string result);

        /// <summary>
        /// The base does not store the element itself. Overrides are expected to set the reference
        /// before calling this method, so the refreshes see the new state.
        /// </summary>
        public virtual void DropFirstInterfaceElement(object element)
        {
            GetOwner().RefreshUnmappedElements();
            GetOwner().RefreshWrenches();
            OnPropertyChanged("FirstElement");
        }

        public virtual void DropSecondInterfaceElement(object element)
        {
            GetOwner().RefreshUnmappedElements();
            GetOwner().RefreshWrenches();
            OnPropertyChanged("SecondElement");
        }

        internal IBasicMappingViewModel GetOwner()
        {
            return (IBasicMappingViewModel)DialogViewModel;
        }

        /// <summary>
        /// The command opens the property dialog for Element and then refreshes both sides, because
        /// the dialog may have changed either reference.
        /// </summary>
        public ICommand CmdShowProperties
        {
            [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Generated code.")]
            get
            {
                if (cmdShowProperties == null)
                {
                    cmdShowProperties = new RelayCommand(delegate
                    {
                        DialogViewModel.DialogManager.ShowDialog(Element, DialogViewModel, null, null);
                        GetOwner().RefreshUnmappedElements();
                        GetOwner().RefreshWrenches();
                        OnPropertyChanged("FirstElement");
                        OnPropertyChanged("SecondElement");
                    });
                }

                return cmdShowProperties;
            }
        }

        /// <summary>
        /// The message text of a reference is ignored when its access error is InvalidType.
        /// Example: if first has a message and second does not, the result is the
        /// FirstRoleIsInvalid text followed by that message, with no trailing newline.
        /// </summary>
        internal void RefreshWrench(ObjectReferenceState first, ObjectReferenceState second, string roleName)
        {
            var result = string.Empty;
            string msgText = null;

            if (first.AccessError != ORTargetAccessErrorKind.InvalidType)
            {
                msgText = first.MessageText;
            }

            if (!string.IsNullOrEmpty(msgText))
            {
                result += string.Format(Properties.Resources.FirstRoleIsInvalid, roleName) + msgText;
            }

            msgText = null;

            if (second.AccessError != ORTargetAccessErrorKind.InvalidType)
            {
                msgText = second.MessageText;
            }

            if (!string.IsNullOrEmpty(msgText))
            {
                // AddNl adds "\r\n" only to a non-empty string, so a message never starts with a
                // blank line.
                result = AddNl(result);

                result += string.Format(Properties.Resources.SecondRoleIsInvalid, roleName) + msgText;
            }

            // "Incomplete" is reported only when neither side produced an invalid-reference
            // message and at least one target is null.
            if (string.IsNullOrEmpty(result))
            {
                if (first.Target == null || second.Target == null)
                {
                    result = string.Format(Properties.Resources.DataMappingIncomplete, roleName);
                }
            }

            // A target whose owner is not the filter interface chosen in the owning dialog is
            // reported. No check is made when no filter interface is set.
            if ((GetOwner().FirstFilterInterface != null) && (first.Target != null) &&
                (first.Target.Owner != GetOwner().FirstFilterInterface))
            {
                result = AddNl(result);

                result += string.Format(Properties.Resources.FirstMappingWrongFilter, first.Target.ShortName.Value,
                    roleName);
            }

            if ((GetOwner().SecondFilterInterface != null) && (second.Target != null) &&
                (second.Target.Owner != GetOwner().SecondFilterInterface))
            {
                result = AddNl(result);
                result += string.Format(Properties.Resources.SecondMappingWrongFilter, second.Target.ShortName.Value,
                    roleName);
            }

            result = CheckFirstMultipleMappings(result);
            result = CheckSecondMultipleMappings(result);

            // The setter raises change notifications only when the text actually changes.
            WrenchIconToolTip = result;
        }

        public string WrenchIconToolTip
        {
            get
            {
                // The first read triggers the abstract RefreshWrench, which is expected to assign
                // this property; otherwise the getter returns null.
                if (wrenchText == null)
                {
                    RefreshWrench();
                }

                return wrenchText;
            }
            set
            {
                if (value != wrenchText)
                {
                    wrenchText = value;
                    OnPropertyChanged("ShowWrenchIcon");
                    OnPropertyChanged("WrenchIconToolTip");
                }
            }
        }

        /// <summary>
        /// Derived from the tooltip, so the tooltip's setter raises change notification for this
        /// property as well.
        /// </summary>
        public Visibility ShowWrenchIcon
        {
            get => string.IsNullOrEmpty(WrenchIconToolTip) ? Visibility.Hidden : Visibility.Visible;
        }

        /// <summary>
        /// Example: "a" becomes "a\r\n", while both "" and null are returned unchanged.
        /// </summary>
        internal static string AddNl(string value)
        {
            if (!string.IsNullOrEmpty(value))
            {
                return value + "\r\n";
            }

            return value;
        }

        /// <summary>
        /// The command is disposed and cleared, so a later access of CmdShowProperties creates a
        /// new one.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            cmdShowProperties?.Dispose();
            cmdShowProperties = null;
        }

        /// <returns>Informational text about the wrapper's role</returns>
        public override string ToString()
        {
            return Properties.Resources.ExistingMappingText;
        }
    }

    /// <summary>
    /// Read-only row for the port interface mappings grid. Each property reads straight from the
    /// wrapped mapping and does no caching.
    /// </summary>
    public class PortInterfaceMappingWrapper :
        ElementWrapperBase<DomainModel.AUTOSAR.SWComponentTemplate.PortInterface.IPortInterfaceMapping>
    {
        /// <summary>
        /// The empty header leaves the image column untitled.
        /// </summary>
        [WrapperProperty(Header = "")]
        public ImageSource Image
        {
            get
            {
                return Element.ActualWpfImage.Source;
            }
        }

        [WrapperProperty]
        public string ShortName
        {
            get
            {
                return Element.ShortName.Value;
            }
        }

        [WrapperProperty]
        public string Type
        {
            get
            {
                return Element.ElementType;
            }
        }

        [WrapperProperty]
        public string Desc
        {
            get
            {
                return Element.SdDescription.Value;
            }
        }
    }
}
