/*
 * Backs one row of the operation-mapping grid in ClientServerInterfaceMappingViewModel, wrapping a
 * single client-server operation mapping. Each row holds a child wrapper per side and shows each
 * side's reference path as a tooltip. The owning view model calls RefreshWrench on every row. That
 * method builds the row's wrench tooltip from a reference check, an operation compatibility check
 * and the duplicate checks, which compare this row against the owner's other mappings.
 * Drag-and-drop sets the referenced operation on either side.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.DialogBase;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Properties;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.PortInterfaceMapping
{
    public class ClientServerOperationMappingWrapper : MappingWrapperBase<IClientServerOperationMapping>
    {
        public ClientServerOperationMappingWrapper()
            : base()
        {
            // Both side wrappers are built once here with this row passed in, so the get-only
            // properties stay fixed for the row's lifetime.
            this.FirstElement = new FirstOperationWrapper(this);
            this.SecondElement = new SecondOperationWrapper(this);
        }


        [WrapperProperty]
        public FirstOperationWrapper FirstElement { get; }
        public string FirstElementToolTip {
            // Reads the export path of the first operation reference rather than the operation's
            // own name.
            get { return Element.FirstOperationRef.AUTOSARReference.ExportInformation.Path; }
        }


        [WrapperProperty]
        public SecondOperationWrapper SecondElement { get; }
        public string SecondElementToolTip
        {
            get { return Element.SecondOperationRef.AUTOSARReference.ExportInformation.Path; }
        }


        /// <summary>
        /// Called when [dispose].
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            // The side wrappers are always created in the constructor, so they are disposed here
            // without a null check.
            this.FirstElement.Dispose();
            this.SecondElement.Dispose();
        }


        /// <summary>
        /// Refreshes the wrench.
        /// </summary>
        internal override void RefreshWrench()
        {
            // The reference check runs first, and any compatibility issues below are appended to
            // the text it leaves.
            RefreshWrench(Element.FirstOperationRef.AUTOSARReference, Element.SecondOperationRef.AUTOSARReference, Resources.OperationRefRoleName);

            // Compatibility is checked only when both sides resolve, so a half-filled row gets
            // only the reference check.
            if (Element.FirstOperationRef.Value != null && Element.SecondOperationRef.Value != null)
            {
                List< torneTec.SystemDesk.Core.RawMessage> issues = new List<torneTec.SystemDesk.Core.RawMessage>();
                Element.FirstOperationRef.Value.CheckIsCompatible(Element.SecondOperationRef.Value, issues, Element.Owner as IPortInterfaceMapping, Element);
                if (issues.Count > 0)
                {
                    // Issues are added after the existing wrench text instead of replacing it.
                    WrenchIconToolTip = AddNl(WrenchIconToolTip);
                    WrenchIconToolTip += DataPrototypeMappingWrapper.ConstructMessageText(issues);
                }
            }
        }


        /// <summary>
        /// Return the own View model of type MappingViewModel
        /// </summary>
        internal ClientServerInterfaceMappingViewModel ThisOwner()
        {
            // The cast relies on the grid being created by ClientServerInterfaceMappingViewModel,
            // which passes itself as owner.
            return (ClientServerInterfaceMappingViewModel)this.GetOwner();
        }


        /// <summary>
        /// Check if the first element must only map once
        /// </summary>
        /// <param name="result"></param>
        /// <returns></returns>
        internal override string CheckFirstMultipleMappings(string result)
        {
            // Another mapping counts as a duplicate when it is not this row and points at the same
            // first operation; e.g. if rows A and B both map operation X, each row reports X.
            // Empty references are skipped, so unfilled rows never flag each other.
            if (Element.FirstOperationRef.Value != null && this.ThisOwner().Element.OperationMappings.Any(i => i != Element && i.FirstOperationRef.Value == Element.FirstOperationRef.Value))
            {
                result = AddNl(result);
                result += String.Format(Resources.DataPrototypeMappingWrapper_MultipleMappings, Element.FirstOperationRef.Value.ShortName.Value);
            }
            return result;
        }


        /// <summary>
        /// Check if the second element must only map once
        /// </summary>
        /// <param name="result"></param>
        /// <returns></returns>
        internal override string CheckSecondMultipleMappings(string result)
        {
            // Same rule as the first side, applied to the second operation reference.
            if (Element.SecondOperationRef.Value != null && this.ThisOwner().Element.OperationMappings.Any(i => i != Element && i.SecondOperationRef.Value == Element.SecondOperationRef.Value))
            {
                result = AddNl(result);
                result += String.Format(Resources.DataPrototypeMappingWrapper_MultipleMappings, Element.SecondOperationRef.Value.ShortName.Value, Element.SecondOperationRef.Value.ShortName.Value);
            }
            return result;
        }


        /// <summary>
        /// Handle the Drag&Drop of an element for the first element column
        /// </summary>
        /// <param name="element"></param>
        public override void DropFirstInterfaceElement(Object element)
        {
            // The dropped object is cast to ShortNameAdapter and its entity to
            // IClientServerOperation, and the reference is set before the base drop handling runs.
            this.Element.FirstOperationRef.Set((IClientServerOperation)((ShortNameAdapter)element).Entity, null, null);
            base.DropFirstInterfaceElement(element);
        }


        /// <summary>
        /// Handles the Drag&Drop of an element for the second element column
        /// </summary>
        /// <param name="element"></param>
        public override void DropSecondInterfaceElement(Object element)
        {
            // The second side follows the same cast and the same order as the first-side drop.
            this.Element.SecondOperationRef.Set((IClientServerOperation)((ShortNameAdapter)element).Entity, null, null);
            base.DropSecondInterfaceElement(element);
        }
    }
}
