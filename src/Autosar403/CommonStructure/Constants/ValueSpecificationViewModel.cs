/*
 * Drives the dialog that edits a constant value specification. When the compound primitive value
 * has exactly two dimensions, the values are shown as a grid. The grid's rows and cells edit a
 * column-major array held here, which is written back to the value container when OK is clicked.
 * Every other pattern is shown as a tree of element wrappers. Pasting clipboard text parses a
 * whitespace-separated table, writes it straight to the value container and rebuilds the view.
 * BeforeClosingDialog disposes and nulls the collections and the paste command, and
 * BeforeOpeningDialog recreates them, so one instance can be opened again.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Resources;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.DialogBase.Attributes;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.CommonStructure.Constants.Table;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Messages;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Properties;
using torneTec.SystemDesk.DomainModel.SoftwareSystemHelper;
using torneTec.SystemDesk.Components;
using torneTec.SystemDesk.Core.ParseOverflow;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using torneTec.SystemDesk.DomainModel.InterfaceLayer;
using torneTec.SystemDesk.GuiFoundation.Controls;
using torneTec.SystemDesk.GuiFoundation.Helper;
using torneTec.SystemDesk.GuiFoundation.ViewModels.Dialogs;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.CommonStructure.Constants
{
    [EntityType(typeof(IConstantValueHelper))]
    [License(LicenseType.DefaultLicense)]
    public class ValueSpecificationViewModel
        : PropertyViewModel<IConstantValueHelper, ValueSpecificationView>, IValueSpecificationViewModel
    {
        /// <summary>
        /// Windows, Unix and old Mac line breaks all split pasted rows; the blank entries these
        /// splits can leave are dropped during parsing.
        /// </summary>
        private static readonly string[] LineBreaks = new[]
        {
            "\r\n",
            "\n",
            "\r"
        };

        /// <summary>
        /// Only spaces and tabs separate values, because a comma can be the decimal or group
        /// separator.
        /// </summary>
        private static readonly char[] ValueSeparators = new[]
        {
            ' ',
            '\t'
        };

        /// <summary>
        /// Root wrappers for tree mode; holds one wrapper when the value is not shown as a table.
        /// </summary>
        private ObservableCollection<ValueSpecificationElementWrapper> elements;
        private ObservableCollection<TableRowWrapper> tableElements;
        /// <summary>
        /// Column-major values behind the grid, filled only in table mode; cells read and write it
        /// through GetTableValue and SetTableValue.
        /// </summary>
        private double[] tableValues;
        private bool showTableDataError;
        private string tableDataErrorText;
        private string pasteTableDataInfoText;
        private InfoType pasteTableDataInfoType;

        #region Constructor

        public ValueSpecificationViewModel()
        {
            this.MainModuleNumber = 101;
            this.SubModuleNumber = 710;
            this.ContextId = 900;
            this.DialogMinHeight = 350;
            this.DialogHeight = 400;

            // Pasting is disabled while the dialog is read-only.
            this.PasteTableDataCommand = new RelayCommand(PasteTableData, _ => !this.IsReadOnly);

            this.elements = new ObservableCollection<ValueSpecificationElementWrapper>();
            this.tableElements = new ObservableCollection<TableRowWrapper>();
            this.TableColumns = new ObservableCollection<BindingColumn>();
        }

        #endregion

        #region public properties

        /// <summary>
        /// Patterns without a case here get the default title.
        /// </summary>
        public override string DialogTitle
        {
            get
            {
                switch (this.Element.GetPattern())
                {
                    case ConstantValuePattern.Array:
                        return Resources.DialogTitleArraySpecification;
                    case ConstantValuePattern.Ascii:
                        return Resources.DialogTitleApplicationValueSpecification;
                    case ConstantValuePattern.Record:
                        return Resources.DialogTitleStructureSpecification;
                    case ConstantValuePattern.String:
                        return Resources.DialogTitleApplicationTextSpecification;
                    case ConstantValuePattern.None:
                        return Resources.DialogTitleEmptySpecification;
                    case ConstantValuePattern.Numerical:
                        return Resources.DialogTitleInternalValueSpecification;
                    case ConstantValuePattern.Reference:
                        return Resources.DialogTitleReferenceToValueSpecification;
                    case ConstantValuePattern.SymbolicReference:
                        return Resources.DialogTitleReferenceToDataPrototypeSpecification;
                    case ConstantValuePattern.Text:
                        return Resources.DialogTitleTextSpecification;
                    case ConstantValuePattern.CompoundPrimitive:
                        return Resources.DialogTitleApplicationCompoundPrimitive;
                    default:
                        return Resources.DialogTitleDefaultValueSpecification;
                }
            }
        }

        public ObservableCollection<ValueSpecificationElementWrapper> Elements => this.elements;

        /// <summary>
        /// Gets or sets the table elements.
        /// </summary>
        /// <value>The elements.</value>
        public ObservableCollection<TableRowWrapper> TableElements => this.tableElements;

        public ObservableCollection<BindingColumn> TableColumns { get; set; }

        /// <summary>
        /// Pasting table data is offered only for compound primitive values.
        /// </summary>
        public bool PasteTableDataVisible => this.Element.GetPattern() ==
                                             ConstantValuePattern.CompoundPrimitive;

        /// <summary>
        /// The button text shows the decimal separator that a paste will use, taken from the last
        /// saved setting.
        /// </summary>
        public string PasteTableDataButtonText =>
            string.Format(Resources.ButtonPasteTableData,
                DecimalSeparatorUtil.GetChar(Settings.Default.LastUsedDecimalSeparator));

        public RelayCommand PasteTableDataCommand { get; private set; }

        /// <summary>
        /// Gets the "pasted table data" info text.
        /// </summary>
        public string PasteTableDataInfoText
        {
            get => this.pasteTableDataInfoText;
            // ShowPasteTableDataInfo is derived from this text, so its change is raised too.
            private set
            {
                this.pasteTableDataInfoText = value;
                this.OnPropertyChanged("PasteTableDataInfoText");
                this.OnPropertyChanged("ShowPasteTableDataInfo");
            }
        }

        /// <summary>
        /// Gets the "pasted table data" info type.
        /// </summary>
        public InfoType PasteTableDataInfoType
        {
            get => this.pasteTableDataInfoType;
            private set
            {
                this.pasteTableDataInfoType = value;
                this.OnPropertyChanged("PasteTableDataInfoType");
                this.OnPropertyChanged("ShowPasteTableDataInfo");
            }
        }

        // The info box has to be hidden, when the text is empty. Otherwise clicking in another tab removes all text entries.
        /// <summary>
        /// Gets a value indicating whether to show the "pasted table data" info.
        /// </summary>
        public bool ShowPasteTableDataInfo => !string.IsNullOrEmpty(this.PasteTableDataInfoText);

        /// <summary>
        /// False while a table data error is shown, so the view does not treat an unreadable value
        /// as a table.
        /// </summary>
        public bool IsMultiDimensionalCompoundPrimitive
        {
            get
            {
                return this.Element.GetPattern() == ConstantValuePattern.CompoundPrimitive &&
                       this.Element.SwValueCont.GetDimensions().Length > 1 && !this.ShowTableDataError;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the SwAxisCont can be displayed as a map.
        /// </summary>
        public bool IsMap => this.Element.GetPattern() == ConstantValuePattern.CompoundPrimitive 
                             && this.Element.SwValueCont.GetDimensions().Length == 2 ;

        /// <summary>
        /// Set when the values of a two-dimensional value could not be read; TableDataErrorText
        /// then holds the message.
        /// </summary>
        public bool ShowTableDataError
        {
            get => this.showTableDataError;
            private set
            {
                this.showTableDataError = value;
                this.OnPropertyChanged("ShowTableDataError");
            }
        }

        public string TableDataErrorText
        {
            get => this.tableDataErrorText;
            private set
            {
                this.tableDataErrorText = value;
                this.OnPropertyChanged("TableDataErrorText");
            }
        }

        #endregion

        #region protected methods

        /// <summary>
        /// If the last close left the collections or the paste command null, they are recreated and
        /// announced, so bindings pick up the new instances before the content is rebuilt.
        /// </summary>
        public override void BeforeOpeningDialog()
        {
            if (this.elements == null || this.tableElements == null || this.PasteTableDataCommand == null)
            {
                this.elements ??= new ObservableCollection<ValueSpecificationElementWrapper>();
                this.tableElements ??= new ObservableCollection<TableRowWrapper>();
                this.PasteTableDataCommand ??= new RelayCommand(PasteTableData, _ => !this.IsReadOnly);
                this.OnPropertyChanged("Elements");
                this.OnPropertyChanged("TableElements");
                this.OnPropertyChanged("PasteTableDataCommand");
            }

            this.Elements.Clear();
            this.TableElements.Clear();
            this.InitializeElements();
            base.BeforeOpeningDialog();
        }

        /// <summary>
        /// Wrappers are disposed while the collections still exist, since ClearElements and
        /// ClearTableElements go through the properties; only then are the fields nulled.
        /// </summary>
        public override void BeforeClosingDialog()
        {
            this.ClearElements();
            this.ClearTableElements();
            this.TableColumns.Clear();
            this.elements = null;
            this.tableElements = null;

            this.PasteTableDataCommand?.Dispose();
            this.PasteTableDataCommand = null;

            base.BeforeClosingDialog();
        }

        /// <summary>
        /// The bound collection is emptied first, so the view drops the wrappers before they are
        /// disposed from the copied list.
        /// </summary>
        private void ClearElements()
        {
            var elementsList = new List<ValueSpecificationElementWrapper>(this.Elements);
            this.Elements.Clear();
            foreach (var element in elementsList)
            {
                element.Dispose();
            }
        }

        private void ClearTableElements()
        {
            var elementsList = new List<TableRowWrapper>(this.TableElements);
            this.TableElements.Clear();
            foreach (var element in elementsList)
            {
                element.Dispose();
            }
        }

        /// <summary>
        /// Errors are collected again from the tree and from the grid before the base handler runs.
        /// After it, table values are written back only in table mode.
        /// </summary>
        protected override void OnOkButtonClicked()
        {
            // Cleared so errors from an earlier OK attempt do not carry over.
            this.errorList.Clear();
            // Get Elements error
            this.CheckForElementsError(this.Elements);

            //Get TableElements error
            this.CheckForTableElementsError();

            base.OnOkButtonClicked();
            if (this.IsMap && this.tableValues != null)
            {
                this.Element.SwValueCont.TrySetValues(this.tableValues);
            }
        }

        /// <summary>
        /// Walks the tree recursively and adds one error for each wrapper that has one, quoting its
        /// current text.
        /// </summary>
        private void CheckForElementsError(IEnumerable<IValueSpecificationElementWrapper> elementsList)
        {
            foreach (var element in elementsList)
            {
                var scalar = element.Scalar;
                if (element.HasError)
                {
                    this.AddError(
                        "ConstantValue",
                        "Invalid value ('" + scalar + "').",
                        Severity.Error);
                }

                if (element.SubElements.Count > 0)
                {
                    this.CheckForElementsError(element.SubElements);
                }
            }
        }

        /// <summary>
        /// Grid cells have no children, so rows and their cells are checked one level deep.
        /// </summary>
        private void CheckForTableElementsError()
        {
            foreach (var tableRow in this.TableElements)
            {
                foreach (var cell in tableRow.SubElements)
                {
                    var scalar = cell.Scalar;
                    if (cell.HasError)
                    {
                        this.AddError(
                            "ConstantValue",
                            "Invalid value ('" + scalar + "').",
                            Severity.Error);
                    }
                }
            }
        }

        /// <summary>
        /// The index is column-major, as computed in TableCellWrapper; this needs tableValues to be
        /// filled, that is, table mode with readable values.
        /// </summary>
        public double GetTableValue(int index)
        {
            return this.tableValues[index];
        }

        public void SetTableValue(int index, double value)
        {
            this.tableValues[index] = value;
        }

        /// <summary>
        /// Resets the table error, then builds either the grid, for two-dimensional compound
        /// primitives, or a single tree root.
        /// </summary>
        private void InitializeElements()
        {
            this.TableDataErrorText = string.Empty;
            this.ShowTableDataError = false;
            if (this.IsMap)
            {
                // Display as table
                var result = this.Element.SwValueCont.TryGetValues(out var values);
                if (!result)
                {
                    // When reading fails, the message is shown and no rows or columns are built.
                    this.TableDataErrorText = result.Message.GetMessageText();
                    this.ShowTableDataError = true;
                    return;
                }

                // The grid edits this array. The value container only receives it when OK is
                // clicked, or directly through a paste.
                this.tableValues = values;

                // rows: 
                for (var row = 0; row < this.Element.SwValueCont.GetDimensions()[0]; row++)
                {
                    var rowWrapper = new TableRowWrapper(this.Element, row, this);
                    this.TableElements.Add(rowWrapper);
                }

                // Column definitions are built after the rows, one for each entry of the second
                // dimension.
                this.InitializeTableColumnsDefinition();
                
            }
            else
            {
                // Display as tree
                var element = new ValueSpecificationElementWrapper(this.Element, this);
                this.Elements.Add(element);
            }

            this.OnPropertyChanged("IsMultiDimensionalCompoundPrimitive");
            this.OnPropertyChanged("IsMap");
        }

        /// <summary>
        /// Each column binds to the cell with the same index in a row, for example
        /// "SubElements[1].Scalar" with header "X[1]".
        /// </summary>
        private void InitializeTableColumnsDefinition()
        {
            this.TableColumns.Clear();
            for (var column = 0; column < this.Element.SwValueCont.GetDimensions()[1]; column++)
            {
                this.TableColumns.Add(new BindingColumn($"{nameof(TableRowWrapper.SubElements)}[{column}].{nameof(TableCellWrapper.Scalar)}", $"X[{column}]"));
            }
        }

        /// <summary>
        /// An optional DecimalSeparator parameter chooses the format and is saved as the new
        /// default when it differs from the stored one.
        /// </summary>
        private void PasteTableData(object obj)
        {
            var format = Settings.Default.LastUsedDecimalSeparator;

            if (obj is DecimalSeparator separator && separator != format)
            {
                format = separator;
                Settings.Default.LastUsedDecimalSeparator = format;
                SettingsManager.TrySave(Settings.Default);
            }

            // Parameter binding of UI to view model is lost after data update

            this.OnPropertyChanged("PasteTableDataButtonText");

            // Paste data from clipboard
            var text = ClipboardManager.GetText();
            // A null result means success without remarks.
            var result = this.ApplyTableValues(format, text);

            // A null message hides the info box. On an error the view is not rebuilt, because
            // nothing was written.
            this.PasteTableDataInfoText = result?.GetMessageText();
            switch (result?.Severity)
            {
                case Severity.Warning:
                    this.PasteTableDataInfoType = InfoType.Warning;
                    break;

                case Severity.Error:
                    this.PasteTableDataInfoType = InfoType.Error;
                    return;
            }

            // Successful pastes and warnings rebuild the view, since the container's values and
            // dimensions may have changed.
            this.ClearElements();
            this.ClearTableElements();
            this.InitializeElements();
        }

        /// <summary>
        /// Parses the text, writes it to the value container and reports the first problem as a
        /// message, or null on success. Dimensions come from the data: 1 × 4 becomes [4], 3 × 1
        /// becomes [3] and 2 × 3 becomes [2, 3].
        /// </summary>
        internal RawMessage ApplyTableValues(DecimalSeparator format, string values)
        {
            var result = this.ParseTableValuesAsColumnDir(format, values, out var rows, out var columns, out var list);
            if (result != null)
            {
                return result;
            }

            var dims = this.Element.SwValueCont.GetDimensions();
            var dimsFromData = rows == 1 ? new[] { columns } : columns == 1 ? new[] { rows } : new[] { rows, columns };
            // Values are written before the dimensions are compared, so a shape change is kept and
            // only reported.
            result = this.Element.SwValueCont.TrySetValues(dimsFromData, list).Message;
            if (result != null)
            {
                return result;
            }

            // For example, pasting 2 × 3 data over a 3 × 3 value keeps the new data and warns with
            // "2*3" and "3*3".
            if (dims.Length != dimsFromData.Length || !dims.SequenceEqual(dimsFromData))
            {
                return SoftwareSystemsMessages.ApplyValueTableDifferentDimensionsWarning(string.Join("*", dimsFromData), string.Join("*", dims));
            }

            return null;
        }
        
        /// <summary>
        /// Splits the text into trimmed, non-blank lines and those into tokens. The first line
        /// fixes the column count, and every later line must match it. For example, "1 2\n3 4"
        /// gives rows 2, columns 2 and doubles [1, 3, 2, 4]. Line numbers in messages are
        /// zero-based and count only non-blank lines. Returns null on success.
        /// </summary>
        internal RawMessage ParseTableValuesAsColumnDir(DecimalSeparator format, string values, out int rows,
            out int columns, out double[] doubles)
        {
            // Empty / doubles count mismatch
            if (string.IsNullOrWhiteSpace(values))
            {
                rows = 0;
                columns = 0;
                doubles = null;
                return SoftwareSystemsMessages.ParseValueTableNoValuesError();
            }

            var lines = values.Split(LineBreaks, StringSplitOptions.None).Select(entry => entry.Trim()).Where(entry => entry.Length > 0).ToArray();
            rows = lines.Length;

            // Check for equal amount of doubles        
            columns = 0;
            doubles = null;
            for (var line = 0; line < rows; line++)
            {
                var tokens = lines[line].Split(ValueSeparators, StringSplitOptions.None).Select(entry => entry.Trim()).Where(entry => entry.Length > 0).ToArray();
                // The first line fixes the column count and sizes the array to rows × columns.
                if (doubles == null)
                {
                    columns = tokens.Length;
                    doubles = new double[columns * rows];
                }
                else if (columns != tokens.Length)
                {
                    doubles = null;
                    // Any mismatch discards all values parsed so far.
                    return SoftwareSystemsMessages.ParseValueTableColumnCountError(line, tokens.Length, columns);
                }
                
                for (var col = 0; col < tokens.Length; col++)
                {
                    try
                    {
                        // Column-major order, the same layout the grid cells index with.
                        doubles[(col * rows) + line] = ParseTableValue(format, tokens[col]);
                    }
                    catch (Exception ex)
                    {
                        // Any parse failure, including an unsupported separator setting, becomes
                        // an error naming the line and column.
                        doubles = null;
                        return SoftwareSystemsMessages.ParseValueTableValueError(line, col, ex.Message);
                    }
                }
            }
            
            return null;
        }

        /// <summary>
        /// The group separator is set to whichever character is not the decimal one, so with Dot
        /// "1,234.5" parses as 1234.5 and with Comma "1.234,5" does.
        /// </summary>
        internal double ParseTableValue(DecimalSeparator format, string value)
        {
            var numberFormat = new NumberFormatInfo();
            switch (format)
            {
                case DecimalSeparator.Dot:
                    numberFormat.NumberDecimalSeparator = ".";
                    numberFormat.NumberGroupSeparator = ",";
                    break;
                case DecimalSeparator.Comma:
                    numberFormat.NumberDecimalSeparator = ",";
                    numberFormat.NumberGroupSeparator = ".";
                    break;
                default:
                    // A separator value other than Dot or Comma throws;
                    // ParseTableValuesAsColumnDir turns this into a value error.
                    throw new ArgumentOutOfRangeException(nameof(format), Enum.GetName(typeof(DecimalSeparator), format) ?? format as object, null);
            }
            
            return double.Parse(value, numberFormat);
        }


        #endregion
    }
}
