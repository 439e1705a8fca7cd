// Stand-in for the DevExpress WPF libraries (grid row events, editor validation, error types, core borders):
// not part of this project. Only what the communication specification grid's code-behind uses.
using System.Windows;
using System.Windows.Controls;

namespace DevExpress.Xpf.Grid
{
    /// <summary>Where in a grid view a mouse event happened.</summary>
    public partial class GridViewHitInfoBase
    {
        /// <summary>The handle of the row hit; negative for group and header rows.</summary>
        public int RowHandle { get; set; }
    }

    public partial class RowDoubleClickEventArgs : RoutedEventArgs
    {
        public GridViewHitInfoBase HitInfo { get; set; }
    }

    /// <summary>The presenter of a cell's content.</summary>
    public partial class FitRowContentPresenter : ContentPresenter
    {
    }
}

namespace DevExpress.Xpf.Core
{
    public partial class DXBorder : Border
    {
    }
}

namespace DevExpress.XtraEditors.DXErrorProvider
{
    public enum ErrorType { Critical }
}

namespace DevExpress.Xpf.Editors
{
    /// <summary>The value an editor validates: the handler sets <see cref="IsValid"/> and hands the error to the editor, which shows it.</summary>
    public partial class ValidationEventArgs : RoutedEventArgs
    {
        public object Value { get; set; }

        public bool IsValid { get; set; }

        public void SetError(object errorContent, XtraEditors.DXErrorProvider.ErrorType errorType)
        {
        }
    }
}
