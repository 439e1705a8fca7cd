using System.ComponentModel;
using System.Windows.Input;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.DialogBase.Attributes;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.ModeDeclaration;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface;
using torneTec.SystemDesk.GuiFoundation.Helper;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.PortInterface
{
    /// <summary>
    /// View-model for mode switch dialog
    /// </summary>
    [EntityType(typeof(IModeSwitchInterface))]
    [License]
    public class ModeSwitchInterfaceViewModel : AbstractPortInterfaceViewModel<IModeSwitchInterface, ModeSwitchInterfaceView>
    {
       
        private RelayCommand newModeDeclarationGroup;

        /// <summary>
        /// Gets the NewModeDeclarationGroupCommand command.
        /// </summary>
        ///
        /// <value>
        /// The new mode declaration group command.
        /// </value>
        public ICommand NewModeDeclarationGroupCommand
        {
            get
            {
                if (newModeDeclarationGroup == null)
                {
                    // Created lazily and cached so the binding always gets the same instance; the
                    // can-execute check allows a new group only when none exists and the interface
                    // is writeable.
                    newModeDeclarationGroup = new RelayCommand(
                        NewModeDeclarationGroup,
                        can => Element.ModeGroup.Value == null && Element.CheckIsWriteable());
                }

                return newModeDeclarationGroup;
            }
        }

        private void NewModeDeclarationGroup(object obj)
        {
           // The new group must exist before its own dialog opens, so creation comes first.
           Element.ModeGroup.SetNew(true);
           DialogManager.ShowDialog(Element.ModeGroup.Value, this);
           // Only the name binding is refreshed, because the new group's name may be set in its
           // dialog.
           OnPropertyChanged(nameof(ModeDeclarationGroupPrototypeName));
        }


        private RelayCommand deleteModeDeclarationGroup;

        /// <summary>
        /// Gets the DeleteModeDeclarationGroup command.
        /// </summary>
        ///
        /// <value>
        /// The delete mode declaration group command.
        /// </value>
        public ICommand DeleteModeDeclarationGroupCommand
        {
            get
            {
                if (deleteModeDeclarationGroup == null)
                {
                    // Unlike creation, deleting does not check writeability here.
                    deleteModeDeclarationGroup = new RelayCommand(DeleteModeDeclarationGroup, can => Element != null && Element.ModeGroup.Value != null);
                }

                return deleteModeDeclarationGroup;
            }
        }

        private RelayCommand propertiesModeDeclarationGroup;

        /// <summary>
        /// Gets the PropertiesModeDeclarationGroup command.
        /// </summary>
        ///
        /// <value>
        /// The properties mode declaration group command.
        /// </value>
        public ICommand PropertiesModeDeclarationGroupCommand
        {
            get
            {
                if (propertiesModeDeclarationGroup == null)
                {
                    propertiesModeDeclarationGroup = new RelayCommand(PropertiesModeDeclarationGroup, can => Element != null && Element.ModeGroup.Value != null);
                }

                return propertiesModeDeclarationGroup;
            }
        }

        private void PropertiesModeDeclarationGroup(object obj)
        {
            if (Element.ModeGroup.Value != null)
            {
                DialogManager.ShowDialog(Element.ModeGroup.Value, this);
                // An empty property name tells bindings that every property may have changed,
                // since the group's dialog can edit anything shown here.
                OnPropertyChanged(string.Empty);
            }
        }

      
        private void DeleteModeDeclarationGroup(object obj)
        {
            if (Element.ModeGroup.Value != null)
            {
                // The name is refreshed only when the delete reports success, so a refused delete
                // leaves the display unchanged.
                if (Element.ModeGroup.Value.DeleteForComfortableAccess())
                {
                    OnPropertyChanged(nameof(ModeDeclarationGroupPrototypeName));
                }
            }
        }

        /// <summary>
        ///   <para>Gets the Mode Declaration Group Prototype Name that this port interface refers to.</para>
        /// </summary>
        ///
        /// <returns>
        ///   Name of the Mode Declaration Group Prototype
        /// </returns>
        /// <value>
        /// The mode declaration group prototype name.
        /// </value>
        public string ModeDeclarationGroupPrototypeName
        {
            // Bound to the view, so a missing group shows an empty string rather than failing.
            get { return Element.ModeGroup.Value == null ? string.Empty : Element.ModeGroup.Value.ShortName.Value; }        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ModeSwitchInterfaceViewModel"/> class.
        /// </summary>
        public ModeSwitchInterfaceViewModel()
        {
            // Module and context identifiers used by the base class; only the general context
            // differs between the port interface dialogs.
            MainModuleNumber = 101;
            SubModuleNumber = 710;
            GeneralContextId = 480;
            SpecialDataContextId = 102;
            AdvancedContextId = 100;
            DialogMinHeight = 465;
        }

        /// <summary>
        /// Befores the closing dialog.
        /// </summary>
        public override void BeforeClosingDialog()
        {
            // Commands are disposed and cleared so a later access after closing builds fresh ones
            // instead of reusing disposed instances.
            newModeDeclarationGroup?.Dispose();
            deleteModeDeclarationGroup?.Dispose();
            propertiesModeDeclarationGroup?.Dispose();

            newModeDeclarationGroup= null;
            deleteModeDeclarationGroup = null;
            propertiesModeDeclarationGroup = null;
                        
            // The base class runs last, after this class has released its own commands.
            base.BeforeClosingDialog();
        }
    }
}
