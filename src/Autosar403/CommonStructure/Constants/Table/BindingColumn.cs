/*
 * Pairs a grid binding path with a column header text; the table view model builds one per column,
 * for example path "SubElements[2].Scalar" with header "X[2]".
 */
using DevExpress.Mvvm;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.CommonStructure.Constants.Table
{
    public class BindingColumn : BindableBase
    {
        public BindingColumn(string bindingField, string header)
        {
            this.BindingField = bindingField;
            this.Header = header;
        }

        #region Properties

        /// <summary>
        /// Gets binding field
        /// </summary>
        public string BindingField { get; }

        /// <summary>
        /// Gets header field
        /// </summary>
        public string Header { get; }

        #endregion
    }
}
