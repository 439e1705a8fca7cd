/*
 * Holds the text of the revision label dialog and validates every assignment with a check function
 * supplied by the caller, recording a failure as an error on RevisionLabel. ShowDialog binds the
 * given window to this object and shows it modally. The OK command is enabled only while no errors
 * are recorded and sets DialogResult to true, while Cancel just closes the window.
 */
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.GuiFoundation.Helper;
using torneTec.SystemDesk.GuiFoundation.Helper.PropertyChanged;
using System;
using System.Windows;
using System.Windows.Input;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.InternalBehavior.Implementation
{
    public class RevisionLabelViewModel : BasePropertyChanged
    {
        private readonly Func<string, ElementCheckResult> checkFunction;
        private string revisionLabel;
        private Window dialog;
        private RelayCommand okCommand;
        private RelayCommand cancelCommand;

        public RevisionLabelViewModel(Func<string, ElementCheckResult> checkFunction)
        {
            this.checkFunction = checkFunction;
            // Assigning through the property runs the check on the initial value, so the error
            // state is set before the dialog opens.
            this.RevisionLabel = string.Empty;
        }

        public string RevisionLabel
        {
            get
            {
                return revisionLabel;
            }
            set
            {
                ElementCheckResult checkResult;
                // The value is stored and announced even when the check fails, so the field keeps
                // what was typed while the error and the example tooltip are shown.
                if ((checkResult = this.checkFunction(value)) == false)
                {
                    this.AddError(nameof(this.RevisionLabel), checkResult.MessageText + "\n" + Properties.Resources.ToolTipRevisionExample, Severity.Error);
                }
                else
                {
                    this.DeleteError(nameof(this.RevisionLabel));
                }
                revisionLabel = value;
                OnPropertyChanged("RevisionLabel");
            }
        }

        public ICommand OKButtonClicked
        {
            get
            {
                return this.okCommand
                       ?? (this.okCommand = new RelayCommand(
                                oget => this.OnOkButtonClicked(),
                                oCan => this.errorList != null && this.errorList.Count == 0));
            }
        }

        public ICommand CancelButtonClicked
        {
            get
            {
                return this.cancelCommand
                       ?? (this.cancelCommand = new RelayCommand(
                                ocl => this.OnCancelButtonClicked(),
                                ocll => true));
            }
        }

        protected virtual void OnOkButtonClicked()
        {
            if (this.dialog != null)
            {
                this.dialog.DialogResult = true;
                this.dialog.Close();
            }
        }

        protected virtual void OnCancelButtonClicked()
        {
            // DialogResult stays unset, so the caller's test for true fails.
            if (this.dialog != null)
            {
                this.dialog.Close();
            }
        }

        public bool? ShowDialog(Window view)
        {
            // The window must be supplied here before either command can close it; until then both
            // commands do nothing.
            this.dialog = view;
            this.dialog.DataContext = this;
            return this.dialog.ShowDialog();
        }
    }
}
