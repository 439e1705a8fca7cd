/*
 * Presents one NvBlockDataMapping of an NvBlock software component as a row for a WPF property
 * view, exposing display strings, a validation tooltip and commands. Text properties read the
 * wrapped Element directly on every get, so they always reflect the current model. AccessType
 * classifies the mapped port roles, and IsPortRoleMappingValid compares it with the role that is
 * filled in to build WrenchIconToolTip. The command handlers change NvRamBlockElement through
 * dialogs shown by the owner view and then raise PropertyChanged so that bound cells recompute.
 * Commands are created lazily and tracked so that Dispose can release them.
 */
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Dialogs.SelectionDialog;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Properties;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.ImplementationDataTypes;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.NvBlockComponent;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.GuiFoundation.Helper;
using torneTec.SystemDesk.GuiFoundation.Helper.Dialogs;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.Components.NvBlockSwComponent
{
    public class NvBlockDataMappingWrapper : ElementWrapperBase<INvBlockDataMapping>
    {
        /// <summary>
        /// Holds only the commands whose getters have been read, so Dispose releases exactly the
        /// commands that were created.
        /// </summary>
        private List<RelayCommand> commandList = new List<RelayCommand>();
        private RelayCommand cmdDeleteNvDataMappingRamBlock;
        private RelayCommand cmdLibraryNvDataMapping;
        private RelayCommand cmdPropertiesNvDataMappnig;

        /// <summary>
        /// Supplies the DialogManager for the select and properties commands; it is set only by the
        /// two-argument constructor.
        /// </summary>
        private IPropertyViewModel ownerView;
        /// <summary>
        /// Scratch buffer that the WrenchIconToolTip getter clears and refills on every read, using
        /// AddToolTip.
        /// </summary>
        private string wrenchIconToolTip;

        /// <summary>
        /// Leaves Element and ownerView unset, so the command handlers and text properties need the
        /// two-argument constructor before use.
        /// </summary>
        public NvBlockDataMappingWrapper()
        {
        }

        public NvBlockDataMappingWrapper(INvBlockDataMapping nvDataMapping, IPropertyViewModel ownerView)
        {
            Element = nvDataMapping;
            this.ownerView = ownerView;
        }

        public string AccessType
        {
            get
            {
                // Bit flags: 1 marks a mapping through a P-port, 2 through an R-port, and 3 marks
                // both.
                int state = 0;
                // Entries whose instance ref is null are skipped, and so is a port whose type
                // matches none of the checks. With no usable entry, state stays 0 and the result
                // is an empty string.
                foreach (IAutosarVariableRef nvData in Element.GetAllWrittenReadNvData())
                {
                    if (nvData.AutosarVariableIref.Value != null)
                    {
                        // A PR-port alone already means both directions, so the loop stops at once
                        // with state 3.
                        if (nvData.AutosarVariableIref.Value.PortPrototypeRef.Value is IPRPortPrototype)
                        {
                            state = 1 + 2;
                            break;
                        }

                        if (nvData.AutosarVariableIref.Value.PortPrototypeRef.Value is IRPortPrototype)
                        {
                            // Flags are OR-ed together, so an R-port entry and a P-port entry give
                            // 2|1 = 3, which is "Written/Read".
                            state |= 2;
                        }
                        else if (nvData.AutosarVariableIref.Value.PortPrototypeRef.Value is IPPortPrototype)
                        {
                            state |= 1;
                        }
                    }
                }

                switch (state)
                {
                    case 1:
                        return "Read";
                    case 2:
                        return "Written";
                    case 3:
                        return "Written/Read";
                    default:
                        return string.Empty;
                }
            }
        }

        public ICommand CmdDeleteNvDataMappingRamBlock
        {
            get
            {
                if (cmdDeleteNvDataMappingRamBlock == null)
                {
                    // ExistsRamBlock is the CanExecute test, so delete is enabled only while
                    // RamBlock yields a non-empty name.
                    cmdDeleteNvDataMappingRamBlock = new RelayCommand((obj) => DeleteRamBlock(obj), (obj) => ExistsRamBlock(obj));
                    commandList.Add(cmdDeleteNvDataMappingRamBlock);
                }

                return cmdDeleteNvDataMappingRamBlock;
            }
        }

        public ICommand CmdLibraryNvDataMapping
        {
            get
            {
                if (cmdLibraryNvDataMapping == null)
                {
                    // Has no CanExecute, so selecting a RAM block is always available, even when
                    // one is already set.
                    cmdLibraryNvDataMapping = new RelayCommand((obj) => SelectRamBlock(obj));
                    commandList.Add(cmdLibraryNvDataMapping);
                }

                return cmdLibraryNvDataMapping;
            }
        }

        public ICommand CmdPropertiesNvDataMappnig
        {
            get
            {
                if (cmdPropertiesNvDataMappnig == null)
                {
                    // Shares the delete command's CanExecute test, so properties can be opened
                    // only for an existing RAM block.
                    cmdPropertiesNvDataMappnig = new RelayCommand((obj) => ShowPropertiesRamBlock(obj), (obj) => ExistsRamBlock(obj));
                    commandList.Add(cmdPropertiesNvDataMappnig);
                }

                return cmdPropertiesNvDataMappnig;
            }
        }

        /// <summary>
        /// Uses the same test as ExistsRamBlock, the CanExecute helper, but as a bindable property
        /// that the handlers refresh after a change.
        /// </summary>
        public bool ExistsRAMBlock => !string.IsNullOrEmpty(RamBlock);

        [WrapperProperty(Header = "")]
        public ImageSource Image
        {
            get { return null; }
        }

        public string PortAndDataElement
        {
            get
            {
                string nvData = string.Empty;

                if (Element == null)
                {
                    return nvData;
                }

                // Role suffixes are added only when GetAllWrittenReadNvData returns more than one
                // entry; a single mapping is shown as a bare "Port.Element".
                bool moreThanOneValidMapping = Element.GetAllWrittenReadNvData().Count > 1;
                bool validMappingAvailable = false;

                if (Element.ReadNvData.Value != null)
                {
                    // An empty text here means no instance ref, so this role adds nothing and no
                    // separator is written before the next one.
                    string readNvData = CreatePortDataElementText(Element.ReadNvData.Value);
                    if (!string.IsNullOrEmpty(readNvData))
                    {
                        nvData += readNvData;
                        validMappingAvailable = true;
                        if (moreThanOneValidMapping)
                        {
                            nvData += "(r)";
                        }
                    }
                }

                if (Element.WrittenNvData.Value != null)
                {
                    string writtenNvData = CreatePortDataElementText(Element.WrittenNvData.Value);
                    if (!string.IsNullOrEmpty(writtenNvData))
                    {
                        // Adds a comma only after an earlier role produced text. For example, with
                        // read and written both mapped, the result is "P1.D1(r), P2.D2(w)".
                        if (validMappingAvailable)
                        {
                            nvData += ", ";
                        }

                        nvData += writtenNvData;
                        validMappingAvailable = true;
                        if (moreThanOneValidMapping)
                        {
                            nvData += "(w)";
                        }
                    }
                }

                if (Element.WrittenReadNvData.Value != null)
                {
                    string writtenReadNvData = CreatePortDataElementText(Element.WrittenReadNvData.Value);
                    if (!string.IsNullOrEmpty(writtenReadNvData))
                    {
                        if (validMappingAvailable)
                        {
                            nvData += ", ";
                        }

                        nvData += writtenReadNvData;
                        
                        // This is the last role, so validMappingAvailable no longer matters after
                        // it and is not updated.
                        if (moreThanOneValidMapping)
                        {
                            nvData += "(w/r)";
                        }
                    }
                }

                return nvData;
            }
        }

        /// <summary>
        /// Builds "PortShortName.ElementShortName" from the atomic SWC instance ref. Missing port
        /// or element references are shown as tilde placeholders instead of leaving the text empty.
        /// It returns an empty string only when the ref or its instance ref is null.
        /// </summary>
        private static string CreatePortDataElementText(IAutosarVariableRef p)
        {
            string dstElement = string.Empty;

            if (p == null || p.AutosarVariableIref.Value == null)
            {
                return dstElement;
            }

            if (p.AutosarVariableIref.Value.PortPrototypeRef.Value != null)
            {
                dstElement = p.AutosarVariableIref.Value.PortPrototypeRef.Value.ShortName.Value + '.';
            }
            else
            {
                dstElement = "~Missing Port~.";
            }

            if (p.AutosarVariableIref.Value.TargetDataPrototypeRef.Value != null)
            {
                dstElement += p.AutosarVariableIref.Value.TargetDataPrototypeRef.Value.ShortName.Value;
            }
            else
            {
                dstElement += "~Missing Port Element~";
            }

            return dstElement;
        }

        public string RamBlock
        {
            get
            {
                // The RAM block element is stored in one of two forms: an instance ref into an
                // implementation data type, or a local variable reference.
                if (Element?.NvRamBlockElement.Value is { } autosarVarRef)
                {
                    // When the implementation-datatype form is present, its target decides the
                    // result. A missing target yields an empty string, and the local variable
                    // reference is not consulted.
                    if (autosarVarRef.AutosarVariableInImplDatatype.Value is { } arVariableInImplementationDatatypeRef)
                    {
                        if (arVariableInImplementationDatatypeRef.TargetDataPrototypeRef.Value is { } targetDataPrototypeRef)
                        {
                            return targetDataPrototypeRef.ShortName.Value;
                        }
                        return string.Empty;
                    }
                    if (autosarVarRef.LocalVariableRef.Value is { } localVariableRef)
                    {
                        return localVariableRef.ShortName.Value;
                    }
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Reads WrenchIconToolTip, so each layout query re-runs the whole port role validation.
        /// </summary>
        public Visibility VisibilityWrenchIcon
        {
            get
            {
                if (!string.IsNullOrEmpty(WrenchIconToolTip))
                {
                    return Visibility.Visible;
                }

                return Visibility.Collapsed;
            }
        }

        public string WrenchIconToolTip
        {
            get
            {
                // Reset on every get so that earlier validation messages do not accumulate across
                // reads.
                wrenchIconToolTip = string.Empty;

                // Both false (wrong access for the role) and null (no role set) add a message, so
                // only a true result hides the icon.
                if (IsPortRoleMappingValid(out var toolTipText) != true)
                {
                    AddToolTip(toolTipText);
                }

                return wrenchIconToolTip;
            }
        }

        /// <summary>
        /// Disposes the tracked commands before the base wrapper, covering only commands whose
        /// getters were actually read.
        /// </summary>
        public override void Dispose()
        {
            foreach (RelayCommand command in commandList)
            {
                command.Dispose();
            }

            base.Dispose();
        }

        private void AddToolTip(string tooltipText)
        {
            // Puts a newline between messages so that several entries show as separate tooltip
            // lines.
            if (wrenchIconToolTip.Length > 0)
            {
                wrenchIconToolTip += System.Environment.NewLine;
            }

            wrenchIconToolTip += tooltipText;
        }

        /// <summary>
        /// Delete Ram Block 
        /// </summary>
        private void DeleteRamBlock(object obj)
        {
            // clear RAM block
            Element.NvRamBlockElement.Clear();

            // raise event
            this.OnPropertyChanged(nameof(RamBlock));
            // Together these refresh the name, the command enablement and the validation icon that
            // depend on the cleared RAM block; the string-named property is raised for bindings
            // that listen to it.
            this.OnPropertyChanged(nameof(ExistsRAMBlock));
            this.OnPropertyChanged("VisibilityRamBlock");
            this.OnPropertyChanged(nameof(WrenchIconToolTip));
            this.OnPropertyChanged(nameof(VisibilityWrenchIcon));
        }

        /// <summary>
        /// The CanExecute test for the delete and properties commands; the parameter is ignored.
        /// </summary>
        private bool ExistsRamBlock(object obj)
        {
            return !string.IsNullOrEmpty(RamBlock);
        }

        /// <summary>
        /// Prefers the implementation-datatype instance ref and falls back to the atomic SWC
        /// instance ref. It returns null when neither is set or when the chosen ref has no port.
        /// </summary>
        private IPortPrototype GetPortPrototypeFromRole(IAutosarVariableRef varRef)
        {
            IArVariableInImplementationDataInstanceRef arVariableInImplementationDataInstanceRef = varRef.AutosarVariableInImplDatatype.Value;

            if (arVariableInImplementationDataInstanceRef != null)
            {
                return arVariableInImplementationDataInstanceRef.PortPrototypeRef.Value;
            }

            IVariableInAtomicSWCTypeInstanceRef variableInAtomicSwcTypeInstanceRef = varRef.AutosarVariableIref.Value;

            if (variableInAtomicSwcTypeInstanceRef != null)
            {
                return variableInAtomicSwcTypeInstanceRef.PortPrototypeRef.Value;
            }

            return null;
        }

        /// <summary>
        /// Returns only the implementation-datatype form of the RAM block; a local variable
        /// reference yields null here.
        /// </summary>
        private IArVariableInImplementationDataInstanceRef GetRamBlock()
        {
            IAutosarVariableRef ramBlock = Element.NvRamBlockElement.Value;

            if (ramBlock == null)
            {
                return null;
            }

            IArVariableInImplementationDataInstanceRef dataRef = ramBlock.AutosarVariableInImplDatatype.Value;

            if (dataRef != null)
            {
                return dataRef;
            }

            return null;
        }

        /// <summary>
        /// Returns true when the filled-in role matches AccessType, false with a role-specific
        /// message when it does not, and null with a no-role message when none of the three roles
        /// applies. Roles are checked in the order read, written, written/read, and the first that
        /// applies decides the result.
        /// </summary>
        private bool? IsPortRoleMappingValid(out string errorText)
        {
            errorText = string.Empty;

            // Port role P-Port: Only read accesses of data element are allowed
            if (Element.ReadNvData.Value != null)
            {
                GetPortPrototypeFromRole(Element.ReadNvData.Value);
                // AccessType covers every entry from GetAllWrittenReadNvData, so a read role
                // passes only when the combined result is exactly "Read". For example, an added
                // R-port mapping turns it into "Written/Read" and fails this check.
                if (AccessType.Equals("Read"))
                {
                    return true;
                }

                errorText = Resources.ToolTipNvBlockDataMappingInvalidPortRolePPort;
                return false;
            }

            // Port role R-Port: Only write accesses of data element are allowed
            if (Element.WrittenNvData.Value != null && GetPortPrototypeFromRole(Element.WrittenNvData.Value) != null)
            {
                // This branch is reached only when no read role is set and the written role
                // resolves to a port.
                if (AccessType.Equals("Written"))
                {
                    return true;
                }

                errorText = Resources.ToolTipNvBlockDataMappingInvalidPortRoleRPort;
                return false;
            }

            // Port role PR-Port: Read and write accesses of data element are not combinable in pairs for a given C implementation
            if (Element.WrittenReadNvData.Value != null && GetPortPrototypeFromRole(Element.WrittenReadNvData.Value) != null)
            {
                if (AccessType.Equals("Written/Read"))
                {
                    return true;
                }

                errorText = Resources.ToolTipNvBlockDataMappingInvalidPortRolePRPort;
                return false;
            }

            // Port belongs probably to a SR or CS Interface. A mapping is not possible.
            errorText = Resources.ToolTipNvBlockDataMappingInvalidPortRoleNoRoleDefined;

            return null;
        }

        /// <summary>
        /// Select Ram Block Data Element
        /// </summary>
        private void SelectRamBlock(object obj)
        {
            // The dialog is built from the current mapping. A truthy result means the user
            // confirmed, and only the first selected element is used.
            RamBlockStructureSelectionDialog dialog = new(Element);
            var selectionResult = ownerView.DialogManager.ShowSelectionDialog(dialog);
            if (selectionResult)
            {
                IBaseElement selectedElement = selectionResult.GetSelectedElements().FirstOrDefault();

                if (selectedElement != null)
                {
                    // Ram block from structure element is selected
                    if (selectedElement is IImplementationDataTypeElement selectedData)
                    {
                        // Creates a fresh RAM block reference with an implementation-datatype
                        // instance ref. The root is the owning NvBlockDescriptor's RamBlock, and
                        // the target is the selected structure element.
                        var arVarInImplDatatype = Element.NvRamBlockElement.SetNew().AutosarVariableInImplDatatype.SetNew();

                        arVarInImplDatatype.RootVariableDataPrototypeRef.Set(
                            (Element.Owner as INvBlockDescriptor).RamBlock.Value);

                        arVarInImplDatatype.TargetDataPrototypeRef.Set(selectedData);
                    }
                    // Ram block variable prototype within SWC is selected
                    else if (selectionResult.GetSelectedElements().FirstOrDefault() is IVariableDataPrototype selectedDataPrototype)
                    {
                        // Creates a fresh RAM block reference that points directly at the selected
                        // variable prototype of the component.
                        Element.NvRamBlockElement.SetNew().LocalVariableRef.Set(selectedDataPrototype);
                    }
                }

                // raise event
                this.OnPropertyChanged(nameof(RamBlock));
                // Raised after every confirmed dialog, including one that returned no usable
                // element, so bound cells re-evaluate either way.
                this.OnPropertyChanged(nameof(ExistsRAMBlock));
                this.OnPropertyChanged("VisibilityRamBlock");
                this.OnPropertyChanged(nameof(WrenchIconToolTip));
                this.OnPropertyChanged(nameof(VisibilityWrenchIcon));
            }
        }

        /// <summary>
        /// Show Properties for Ram Block
        /// </summary>
        private void ShowPropertiesRamBlock(object obj)
        {
            // check for ImplementationDataType
            IArVariableInImplementationDataInstanceRef ramBlockRef = GetRamBlock();

            // First handles the implementation-datatype form by opening the properties of the
            // referenced target element.
            if (ramBlockRef != null)
            {
                if (ramBlockRef.TargetDataPrototypeRef.Value is { } targetDataPrototypeRef)
                {
                    this.ownerView.DialogManager.ShowDialog(targetDataPrototypeRef, this.ownerView);
                }
            }

            // check for VariableDataPrototype
            if (Element.NvRamBlockElement.Value is not { } ramBlock)
            {
                // Without any RAM block reference there is nothing more to show or refresh.
                return;
            }

            if (ramBlock.LocalVariableRef.Value is { } localVariableRef)
            {
                // Then handles the local variable form; because both checks run, both dialogs open
                // if both references are set.
                this.ownerView.DialogManager.ShowDialog(localVariableRef, this.ownerView);
            }

            // raise event
            this.OnPropertyChanged(nameof(RamBlock));
        }
    }
}
