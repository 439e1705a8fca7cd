using System;
using System.Linq;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.InternalBehavior.Runnable.DataAccess;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior;
using torneTec.SystemDesk.GuiFoundation.Helper.PropertyChanged;
using torneTec.SystemDesk.GuiFoundation.ViewModels.CellViewModels;
using static torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.InternalBehavior.Runnable.DataAccess.AccessDirection;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.InternalBehavior.Runnable
{
    /// <summary>
    /// This class extends the DataAccessWrapper class
    /// for elements of type SenderComSpec i.e. queued data write accesses.
    /// </summary>
    public class QueuedDataWriteAccessWrapper : DataAccessWrapper
    {
        #region Add member

        private ComboBoxCellViewModel accessOrDirection;
        private WriteAccess selectedWriteAccess;

        /// <summary>
        /// Initializes a new instance of class <see cref="QueuedDataWriteAccessWrapper"/>.
        /// </summary>
        /// <param name="runnableEntity">The corresponding <see cref="IRunnableEntity"/></param>
        /// <param name="element">Contained <see cref="IVariableAccess"/></param>
        /// <param name="writeAccess"><see cref="WriteAccess"/> to the element</param>
        public QueuedDataWriteAccessWrapper(IRunnableEntity runnableEntity, IVariableAccess element, WriteAccess writeAccess) : base(runnableEntity)
        {
            // Adding the first element runs while selectedWriteAccess is still Empty, so it also
            // preselects the combo box entry for writeAccess.
            AddElement(element, writeAccess);
            // Runs after the first element is in Elements, so the references are built from a
            // non-empty list.
            UpdateVariableAccessRefs();
        }

        #endregion

        #region Wrapper properties

        [WrapperProperty(Header = "Access/Direction")]
        public override ComboBoxCellViewModel AccessOrDirection
        {
            get
            {
                if (accessOrDirection != null) return accessOrDirection;

                // Built lazily on first access and reused afterwards; the list holds only the Send
                // entry of WriteAccessDict.
                accessOrDirection = new ComboBoxCellViewModel(
                    WriteAccessDict
                        .Where(pair => pair.Key == WriteAccess.Send)
                        .Select(pair => pair.Value));

                // Subscribed once, when the view model is created, so repeated property reads
                // never add a second handler.
                accessOrDirection.PropertyChanged += AccessOrDirectionOnPropertyChanged;
                return accessOrDirection;
            }
        } 

        #endregion        

        #region Public methods

        /// <summary>
        /// Adds a new element to the DataAccessWrapper, according to the given <see cref="WriteAccess"/> and <see cref="IVariableAccess"/>.
        /// </summary>
        /// <param name="element"></param>
        /// <param name="writeAccess"></param>
        /// <exception cref="ArgumentOutOfRangeException"></exception>
        public void AddElement(IVariableAccess element, WriteAccess writeAccess)
        {
            // Prevent external update on selection of another sync point!
            PreventUpdateCausedByInternalAdd = true;
            // Switch between the selected WriteAccesses.
            switch (selectedWriteAccess)
            {
                case WriteAccess.Empty:
                case WriteAccess.Send:
                    // Only the first add sets the selection; later adds keep whatever direction is
                    // already chosen.
                    if (selectedWriteAccess == WriteAccess.Empty)
                        AccessOrDirection.SelectedItem = WriteAccessDict[writeAccess];
                    // Cleared before the element is added, so the add itself is not suppressed.
                    // Setting SelectedItem above updates selectedWriteAccess through the handler,
                    // which fails if the value's text is missing from StringToWriteAccessDict.
                    PreventUpdateCausedByInternalAdd = false;
                    Elements.Add(element);
                    break;
                // Any other stored access value is rejected without adding the element.
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        #endregion        

        #region Properties

        /// <summary>
        /// Gets/sets the selected <see cref="WriteAccess"/>.
        /// </summary>
        public WriteAccess SelectedWriteAccess
        {
            get
            {
                return selectedWriteAccess;
            }
            set
            {
                selectedWriteAccess = value;
            }
        }

        #endregion

        #region Wrapper Events (PropertyBag)

        private void AccessOrDirectionOnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // Ignores other properties and the null selection written during Dispose, which would
            // otherwise fail the string lookup.
            if (propertyChangedEventArgs.PropertyName != "SelectedItem" || AccessOrDirection.SelectedItem == null) return;

            // Get the selected WriteAccess.
            var newAccess = StringToWriteAccessDict[AccessOrDirection.SelectedItem.ToString()];
            // The selection is stored as a WriteAccess value looked up by the item's text, so the
            // texts in WriteAccessDict and StringToWriteAccessDict must match.
            SelectedWriteAccess = newAccess;
        }

        #endregion

        #region Dispose

        /// <summary>
        /// Releases the aggregated dependencies.
        /// </summary>
        public override void Dispose()
        {
            // Clear property changed dependencies.
            AccessOrDirection.PropertyChanged -= AccessOrDirectionOnPropertyChanged;
            // The handler is already detached, so clearing the selection leaves
            // selectedWriteAccess unchanged.
            AccessOrDirection.SelectedItem = null;
            // Dropping the field makes a later read of AccessOrDirection build and subscribe a new
            // view model.
            accessOrDirection = null;

            // DataAccessWrapper Dispose
            base.Dispose();
        }        

        #endregion
    }
}
