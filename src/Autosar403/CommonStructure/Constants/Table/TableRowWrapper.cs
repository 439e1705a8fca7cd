/*
 * Builds one row of the value table: it creates a cell wrapper for each column of the element's
 * value container, all sharing the same dialog view model. It supplies the "Y[n]" row caption and
 * disposes its cells when it is disposed.
 */
using System.Collections.ObjectModel;
using System.Windows.Controls;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls;
using torneTec.SystemDesk.DomainModel.SoftwareSystemHelper;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase;
using torneTec.SystemDesk.DomainModel.InterfaceLayer;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.CommonStructure.Constants.Table
{
    public class TableRowWrapper : ElementWrapperBase<IConstantValueHelper>
    {
        private readonly int rowIndex;

        private ObservableCollection<TableCellWrapper> subElements;

        public TableRowWrapper(IConstantValueHelper element, int rowIndex, IPropertyViewModel dialogViewModel)
            : base(element)
        {
            this.rowIndex = rowIndex;
            this.DialogViewModel = dialogViewModel;
            this.InitSubElements();
        }

        private void InitSubElements()
        {
            this.subElements = new ObservableCollection<TableCellWrapper>();
           
            // Only the success flag matters here; the values are read later through the view
            // model. If they cannot be read, the row has no cells.
            var result = this.Element.SwValueCont.TryGetValues(out double[] _);
            if (!result)
            {
                return;
            }

            var dims = this.Element.SwValueCont.GetDimensions();

            // The second dimension is the column count, so a 3 × 4 table gives four cells per row.
            for (var column = 0; column < dims[1]; column++)
            {
                this.subElements.Add(
                    new TableCellWrapper(this.Element.SwValueCont, this.rowIndex, column, this.DialogViewModel));
            }
        }

        public string RowCaption => $"Y[{this.rowIndex}]";
        public ObservableCollection<TableCellWrapper> SubElements => this.subElements;

        public override void Dispose()
        {
            foreach (var columnWrapper in this.SubElements)
            {
                columnWrapper.Dispose();
            }

            // Cells are disposed before the list is cleared and the element is released, and the
            // base dispose runs last.
            this.SubElements.Clear();
            this.Element = null;
            base.Dispose();
        }
    }
}
