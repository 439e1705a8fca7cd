/*
 * Abstract base for software connector dialog view models. It lazily builds a descriptor view
 * model over the element's mapping reference, plus six relay commands that select, delete or show
 * properties of the source and target ends. Subclasses supply each action and each delete check.
 * Opening the dialog routes properties requests from the mapping reference to a dialog on the
 * referenced value, and closing disposes every member that was actually created.
 */
using System.Windows.Input;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Composition;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Composition.SwConnectorSubtypes;
using torneTec.SystemDesk.GuiFoundation.ViewModels.DescriptorViewModels;
using torneTec.SystemDesk.GuiFoundation.Controls.Dialogs;
using torneTec.SystemDesk.GuiFoundation.Helper;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.CompositionSw;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.Composition
{
    /// <summary>
    /// TSwConnectorEntity is the connector shown by the dialog, and TDialog is the view type, which
    /// must have a parameterless constructor.
    /// </summary>
    public abstract class BaseSwConnectorViewModel<TSwConnectorEntity, TDialog> :
             NamedEntityPropertyViewModel<TSwConnectorEntity, TDialog>
        where TSwConnectorEntity : ISwConnector
        where TDialog : BaseView, new()
    {
        #region Fields

        /// <summary>
        /// Stays null until MappingRef is first read, and is disposed in BeforeClosingDialog.
        /// </summary>
        private ORPropertyDescriptorViewModel<IMappingRef> mappingRef;

        #endregion 

        #region Commands

        /// <summary>
        /// Each command field is filled on first read of its property, so fields whose property was
        /// never read are still null when the dialog closes.
        /// </summary>
        private RelayCommand selectSourceConnectionCommand;

        private RelayCommand deleteSourceConnectionCommand;

        private RelayCommand selectTargetConnectionCommand;

        private RelayCommand deleteTargetConnectionCommand;

        private RelayCommand propertiesSourceConnectionCommand;

        private RelayCommand propertiesTargetConnectionCommand;

        #endregion

        #region Properties

        public ORPropertyDescriptorViewModel<IMappingRef> MappingRef
        {
            get
            {
                // Created once and reused, so the handler attached in BeforeOpeningDialog and the
                // disposal at close act on the same instance.
                return this.mappingRef ??
                       (this.mappingRef =
                        new ORPropertyDescriptorViewModel<IMappingRef>(this.Element.MappingRef, this, "MappingRef"));
            }
        }

        public ICommand SelectSourceConnectionCommand
        {
            get
            {
                // Selecting a source is always enabled, unlike deleting it.
                return this.selectSourceConnectionCommand ?? (selectSourceConnectionCommand = new RelayCommand(SelectSourceConnection, can => true));
            }
        }

        public ICommand DeleteSourceConnectionCommand
        {
            get
            {
                return this.deleteSourceConnectionCommand ?? (deleteSourceConnectionCommand = new RelayCommand(DeleteSourceConnection, CanDeleteSourceConnection));
            }
        }

        public ICommand SelectTargetConnectionCommand
        {
            get
            {
                return this.selectTargetConnectionCommand ?? (selectTargetConnectionCommand = new RelayCommand(SelectTargetConnection, can=>true));
            }
        }

        public ICommand DeleteTargetConnectionCommand
        {
            get
            {
                return this.deleteTargetConnectionCommand ?? (deleteTargetConnectionCommand = new RelayCommand(DeleteTargetConnection, CanDeleteTargetConnection));
            }
        }

        public ICommand PropertiesSourceConnectionCommand
        {
            get
            {
                // Uses the source delete check as its enable test, so source properties are
                // available exactly when the source can be deleted.
                return this.propertiesSourceConnectionCommand ?? (propertiesSourceConnectionCommand = new RelayCommand(PropertiesSourceConnection, CanDeleteSourceConnection));
            }
        }

        public ICommand PropertiesTargetConnectionCommand
        {
            get
            {
                // Uses the target delete check in the same way.
                return this.propertiesTargetConnectionCommand ?? (propertiesTargetConnectionCommand = new RelayCommand(PropertiesTargetConnection, CanDeleteTargetConnection));
            }
        }
        #endregion


        /// <summary>
        /// Implementations receive the command parameter and decide for themselves how to pick the
        /// connection end.
        /// </summary>
        protected abstract void SelectSourceConnection(object obj);

        protected abstract void SelectTargetConnection(object obj);


        protected abstract void DeleteSourceConnection(object obj);


        protected abstract bool CanDeleteSourceConnection(object obj);


        protected abstract void DeleteTargetConnection(object obj);

        protected abstract bool CanDeleteTargetConnection(object obj);
 

        protected abstract void PropertiesSourceConnection(object obj);
  

        protected abstract void PropertiesTargetConnection(object obj);

        public override void BeforeOpeningDialog()
        {
            // Reading MappingRef here creates the descriptor view model, so it exists before the
            // handler is attached.
            MappingRef.CustomShowProperties += this.CustomShowProperties;

            base.BeforeOpeningDialog();
        }

        private void CustomShowProperties(object o)
        {
            // Opens a dialog on the referenced value, passing this view model and the connector
            // element along with it.
            this.DialogManager.ShowDialog(Element.MappingRef.Value, this, Element);
        }

        public override void BeforeClosingDialog()
        {
            // Null checks are needed because the lazily built members may never have been
            // requested while the dialog was open.
            if(mappingRef != null)
                mappingRef.Dispose();
 
            if (selectSourceConnectionCommand != null)
                this.selectSourceConnectionCommand.Dispose();

            if (selectTargetConnectionCommand != null)
                this.selectTargetConnectionCommand.Dispose();

            if (deleteSourceConnectionCommand != null)
                this.deleteSourceConnectionCommand.Dispose();            

            if (deleteTargetConnectionCommand != null)
                this.deleteTargetConnectionCommand.Dispose();

            if (propertiesSourceConnectionCommand != null)
                this.propertiesSourceConnectionCommand.Dispose();

            if (propertiesTargetConnectionCommand != null)
                this.propertiesTargetConnectionCommand.Dispose();

            // The base class runs after the members of this class are released.
            base.BeforeClosingDialog();
        }
    }
}
