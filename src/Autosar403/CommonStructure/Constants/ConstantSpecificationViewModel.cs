/*
 * Edits the value specification of a constant inside a dialog. It shows the value as readable text
 * and offers three commands: create a value from a chosen data type, open the value's property
 * dialog, and delete the value. Each command is created lazily on first access. Creation is
 * enabled only while no value exists, and the other two commands depend on the pattern of the
 * resolved value. Any step that may change the value raises change notification for the readable
 * string so bound views refresh. The commands are disposed before the dialog closes, ahead of the
 * base cleanup.
 */
namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.CommonStructure.Constants
{
    using System;
    using System.Linq;
    using System.Windows.Input;
    using torneTec.SystemDesk.Components;
    using torneTec.SystemDesk.Core;
    using torneTec.SystemDesk.DomainDialogs.EntityFoundation.DialogBase.Attributes;
    using torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase;
    using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.Constants;
    using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype.AutosarDataPrototypeSubtypes;
    using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
    using torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;
    using torneTec.SystemDesk.DomainModel.SoftwareSystemHelper;
    using torneTec.SystemDesk.DomainModel.SoftwareSystemHelper.CommonStructure.Constants;
    using torneTec.SystemDesk.DomainModel.InterfaceLayer.Exceptions;
    using torneTec.SystemDesk.GuiFoundation.Helper;
    using torneTec.SystemDesk.GuiFoundation.Helper.Dialogs;

    /// <summary>
    /// View model class for <see cref="IConstantSpecification"/>.
    /// </summary>
    [EntityType(typeof(IConstantSpecification))]
    [License(LicenseType.All)]
    public class ConstantSpecificationViewModel : NamedEntityPropertyViewModel<IConstantSpecification, ConstantSpecificationView>
    {
        /// <summary>
        /// Stays null until NewValueSpecificationByDataTypeCommand is first read, and is disposed
        /// in BeforeClosingDialog.
        /// </summary>
        private RelayCommand newValueSpecificationByDataTypeCommand;

        /// <summary>
        /// Backs the properties command, which uses ExitsValueSpecification as its can-execute
        /// check, the same check the delete command uses.
        /// </summary>
        private RelayCommand propertiesValueSpecificationCommand;

        private RelayCommand deleteValueSpecificationCommand;

        /// <summary>
        /// Initializes a new instance of the <see cref="ConstantSpecificationViewModel"/> class.
        /// </summary>
        public ConstantSpecificationViewModel()
        {
            this.MainModuleNumber = 101;
            this.SubModuleNumber = 710;
            this.GeneralContextId = 2310;
            this.SpecialDataContextId = 102;
            this.AdvancedContextId = 100;
        }

        /// <summary>
        /// Gets the value specification string.
        /// </summary>
        public string ValueSpecReadableString => this.Element.ValueSpec.Value is null ? string.Empty : this.Element.ValueSpec.Value.ReadableString();

        /// <summary>
        /// Gets new value specification by data type command.
        /// </summary>
        public ICommand NewValueSpecificationByDataTypeCommand => this.newValueSpecificationByDataTypeCommand ?? (this.newValueSpecificationByDataTypeCommand = new RelayCommand(this.NewValueSpecificationByDataType, this.CanNewValueSpecificationByDataType));

        /// <summary>
        /// Gets the properties of value specification by data type command.
        /// </summary>
        public ICommand PropertiesValueSpecificationByDataTypeCommand => this.propertiesValueSpecificationCommand ?? (this.propertiesValueSpecificationCommand = new RelayCommand(this.ShowPropertiesValueSpecification, this.ExitsValueSpecification));

        /// <summary>
        /// Gets the delete value specification by data type command.
        /// </summary>
        public ICommand DeleteValueSpecificationByDataTypeCommand => this.deleteValueSpecificationCommand ?? (this.deleteValueSpecificationCommand = new RelayCommand(this.DeleteValueSpecification, this.ExitsValueSpecification));

        /// <inheritdoc/>
        public override void BeforeClosingDialog()
        {
            // The null-conditional calls are needed because a command field is still null if its
            // property was never read.
            this.newValueSpecificationByDataTypeCommand?.Dispose();
            this.propertiesValueSpecificationCommand?.Dispose();
            this.deleteValueSpecificationCommand?.Dispose();

            // The base cleanup runs only after the commands are released.
            base.BeforeClosingDialog();
        }

        /// <summary>
        /// The user picks a type reference and the code checks whether a constant can be built from
        /// it. It then either creates the value and opens its properties straight away, or reports
        /// the array length case as a message.
        /// </summary>
        private void NewValueSpecificationByDataType(object obj)
        {
            // The selection dialog result is used as a condition, so cancelling leaves the value
            // untouched and raises no notification.
            var result = this.DialogManager.ShowSelectionDialog<ITypeTref>();
            if (result)
            {
                // Only the first selected type reference is used; any further selections are
                // ignored.
                var element = result.GetSelectedElements().OfType<ITypeTref>().FirstOrDefault();
                if (element != null)
                {
                    // Kinds other than the three handled in the switch fall through, so nothing is
                    // created or reported for them.
                    var canCreateConstantKind = element.CheckCanCreateConstant();
                    switch (canCreateConstantKind)
                    {
                        case CanCreateConstantKind.Ok:
                            // The property dialog opens right after creation so the new value can
                            // be filled in. ShowPropertiesValueSpecification checks on its own
                            // that a value now exists.
                            this.Element.GetValueSpecProxy().TryCreateForDataType(element);
                            this.ShowPropertiesValueSpecification(null);
                            break;

                        case CanCreateConstantKind.DynamicArrayLength:
                        case CanCreateConstantKind.VariableArrayLength:
                            // The same message text feeds both the displayed message and the
                            // lazily built ConstantValueHelperException; only the message is
                            // submitted and displayed here.
                            var message = ConstantHelper.GetMessageForCanCreateConstantKind(canCreateConstantKind, element);
                            var checkResult = new ElementCheckResult(() => message, () => new ConstantValueHelperException(message));
                            checkResult.Message.Submit().Display();
                            break;
                    }
                }

                // This is raised after every confirmed selection, even when nothing was created,
                // so the readable string is always read again.
                this.OnPropertyChanged(nameof(this.ValueSpecReadableString));
            }
        }

        /// <summary>
        /// Creation is disabled once a value exists, so the current value must be deleted before
        /// one is created for another data type.
        /// </summary>
        private bool CanNewValueSpecificationByDataType(object obj)
        {
            return this.Element.ValueSpec.Value is null;
        }

        private void ShowPropertiesValueSpecification(object obj)
        {
            if (this.Element.ValueSpec.Value != null)
            {
                // The empty property pattern binds resultingValue only when GetResultingValue
                // returns non-null; otherwise no dialog opens.
                if (this.Element.ValueSpec.Value.GetResultingValue() is { } resultingValue)
                {
                    var valueSpecificationHelper = this.Element.GetValueSpecProxy().ResolveReference();
                    // The container's CommitDialog flag is set from the dialog outcome before the
                    // using block disposes the container.
                    using (var dialogContainer = resultingValue.OpenDialog())
                    {
                        var diagResult = this.DialogManager.ShowDialog(valueSpecificationHelper, this);

                        // Only an explicit true result commits and refreshes the readable string;
                        // false or null sets CommitDialog to false.
                        if (diagResult == true)
                        {
                            dialogContainer.CommitDialog = true;
                            this.OnPropertyChanged(nameof(this.ValueSpecReadableString));
                        }
                        else
                        {
                            dialogContainer.CommitDialog = false;
                        }
                    }
                }
            }
        }

        private void DeleteValueSpecification(object obj)
        {
            // Because of short-circuiting, DeleteForComfortableAccess is not called when there is
            // no value, and notification is raised only when the delete reports success.
            if (this.Element.ValueSpec.Value != null && this.Element.ValueSpec.Value.DeleteForComfortableAccess())
            {
                this.OnPropertyChanged(nameof(this.ValueSpecReadableString));
            }
        }

        /// <summary>
        /// Enables Properties and Delete. These stay disabled for invalid and capsuled patterns,
        /// and are enabled for every other pattern, compound values included.
        /// </summary>
        private bool ExitsValueSpecification(object obj)
        {
            // The value spec proxy is resolved again each time the commands query can-execute.
            var pattern = this.Element.GetValueSpecProxy().ResolveReference().GetPattern();
            switch (pattern)
            {
                case ConstantValuePattern.Invalid:
                case ConstantValuePattern.CapsuledElement:
                    return false;
                default:
                    return true;
            }
        }
    }
}
