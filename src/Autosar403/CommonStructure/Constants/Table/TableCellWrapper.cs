/*
 * Wraps one cell of a two-dimensional value table for editing in a grid. The cell holds no number
 * of its own: Scalar reads and writes the dialog view model's shared table array at a column-major
 * index. Text that will not parse is kept in the wrapper with an error attached, so the user still
 * sees what they typed, until a valid value replaces it.
 */
using System;
using System.Globalization;
using System.Windows.Controls;
using torneTec.SystemDesk.Core.ParseOverflow;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Properties;
using torneTec.SystemDesk.DomainModel.SoftwareSystemHelper;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.CommonStructure.Constants.Table
{
    public class TableCellWrapper : ElementWrapperBase<IValueContHelper>
    {
        private string tempScalar;
        private bool hasInvalidScalar;

        public int Index { get; }

        public TableCellWrapper(IValueContHelper element, int rowIndex, int columnIndex, IPropertyViewModel dialogViewModel)
            : base(element)
        {
            this.tempScalar = string.Empty;
            this.DialogViewModel = dialogViewModel;

            // Double SwValueCon are column major, thus have to recalculate 
            var rows = element.GetDimensions()[0];
            // Values are stored column by column, so with 3 rows the cell at row 1, column 2 has
            // index 2 * 3 + 1 = 7.
            this.Index = columnIndex * rows + rowIndex;
        }

        public string Scalar
        {
            get
            {
                // While the last input was invalid, the raw text is shown instead of the stored
                // number, which the bad input left untouched.
                if (this.hasInvalidScalar)
                {
                    return this.tempScalar;
                }

                // The dialog view model has to implement IValueSpecificationViewModel, or this
                // cast fails.
                return ((IValueSpecificationViewModel)this.DialogViewModel).GetTableValue(this.Index).ToString(CultureInfo.InvariantCulture);
            }

            set
            {
                var cultureInfo = CultureInfo.InvariantCulture;
                // Parsing uses the invariant culture, so "1,234.5" is accepted as 1234.5. Text
                // that fails to parse, or that the overflow check rejects, is stored as an error
                // and never reaches the table.
                if (!double.TryParse(value, NumberStyles.Float | NumberStyles.AllowThousands, cultureInfo, out var scalar) || scalar.IsOverflow(value, ParseInput.Value))
                {
                    this.tempScalar = value;
                    this.hasInvalidScalar = true;
                    this.AddError(
                         "Scalar",
                          Resources.MessageInvalidScalarValue);
                    return;
                }

                // Valid input clears the invalid state first, so the getter reads the new value
                // back from the table.
                this.tempScalar = string.Empty;
                this.hasInvalidScalar = false;
                ((IValueSpecificationViewModel)this.DialogViewModel).SetTableValue(this.Index, scalar);

                // Validation
                this.OnPropertyChanged("Scalar");

                this.DeleteError("Scalar");
            }
        }
    }
}
