/*
 * Presents one numeric entry of a value container as an editable scalar cell, addressed by a fixed
 * index into the container's value array. Reads format the entry with the invariant culture.
 * Writes parse invariant-culture numbers, replace that entry, write the whole array back and clear
 * the error. Input that fails to parse, or counts as overflow, is kept as text and flagged as an
 * error, so the cell still shows what was typed. Read-only state follows the owning dialog view
 * model, and disposal disposes the sub elements and releases the wrapped element.
 */
namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.CommonStructure.Constants
{
    using System.Collections.ObjectModel;
    using System.Globalization;
    using torneTec.SystemDesk.Core;
    using torneTec.SystemDesk.Core.ParseOverflow;
    using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls;
    using torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase;
    using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Properties;
    using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
    using torneTec.SystemDesk.DomainModel.SoftwareSystemHelper;

    /// <summary>
    /// Wrapper class for value cont elements.
    /// </summary>
    public class ValueContElementWrapper : ElementWrapperBase<IValueContHelper>, IValueSpecificationElementWrapper
    {
        /// <summary>
        /// Position of this entry in the array returned by TryGetValues. It is not range-checked
        /// here; the matrix wrapper creates one instance for each index from 0 to Length - 1.
        /// </summary>
        private readonly int index;

        /// <summary>
        /// Holds the rejected input while hasInvalidScalar is set, so the getter can show it in
        /// place of the stored number.
        /// </summary>
        private string tempScalar;

        /// <summary>
        /// Switches the Scalar getter between the model value and tempScalar; only a successful
        /// parse clears it.
        /// </summary>
        private bool hasInvalidScalar;

        /// <summary>
        /// Initializes a new instance of the <see cref="ValueContElementWrapper"/> class.
        /// </summary>
        /// <param name="element">The element which will be wrapped.</param>
        /// <param name="index">The index.</param>
        /// <param name="dialogViewModel">The dialog view model.</param>
        public ValueContElementWrapper(IValueContHelper element, int index, IPropertyViewModel dialogViewModel)
            : base(element)
        {
            this.index = index;
            this.tempScalar = string.Empty;
            this.DialogViewModel = dialogViewModel;
        }

        /// <summary>
        /// Gets or sets the short label.
        /// </summary>
        public string ShortLabel
        {
            get
            {
                return string.Empty;
            }

            set
            {
            }
        }

        /// <summary>
        /// Gets or sets the readable scalar value.
        /// </summary>
        public string Scalar
        {
            get
            {
                if (!this.hasInvalidScalar)
                {
                    // Formatting uses the invariant culture, so 2.5 appears as "2.5" whatever the
                    // UI culture; if the values cannot be read, the cell shows an empty string.
                    return this.Element.TryGetValues(out var val) ? val[this.index].ToString(CultureInfo.InvariantCulture) : string.Empty;
                }

                return this.tempScalar;
            }

            set
            {
                // If the values cannot be read, the error gets the result's message and the
                // pending text state is left as it was.
                var result = this.Element.TryGetValues(out var val);
                if (!result)
                {
                    this.AddError(nameof(this.Scalar), result.MessageText);
                    return;
                }

                var culture = CultureInfo.InvariantCulture;

                // These flags accept input such as " -1,234.5e2 ", which parses to -123450:
                // surrounding whitespace, sign, comma thousands separators, a decimal point and an
                // exponent.
                var parsedParameter = NumberStyles.AllowLeadingWhite |
                                      NumberStyles.AllowTrailingWhite |
                                      NumberStyles.AllowLeadingSign |
                                      NumberStyles.AllowDecimalPoint |
                                      NumberStyles.AllowThousands |
                                      NumberStyles.AllowExponent;

                // Input that parses but is judged an overflow by IsOverflow, which the trailing
                // note ties to infinity values, takes the error branch just like unparsable text.
                if (double.TryParse(value, parsedParameter, culture, out var toSetWrapper) && !((double)toSetWrapper).IsOverflow(value, ParseInput.Float)) // for checks on infinity values
                {
                    this.tempScalar = string.Empty;
                    this.hasInvalidScalar = false;

                    var toSet = new[] { toSetWrapper };
                    // Only this index is replaced, and then the whole array is handed back through
                    // TrySetValues.
                    val[this.index] = toSet[0];
                    this.Element.TrySetValues(val);
                    this.OnPropertyChanged(nameof(this.Scalar));
                    this.DeleteError(nameof(this.Scalar));
                }
                else
                {
                    // Rejected text such as "abc" is kept as typed and shown until a valid number
                    // is entered.
                    this.tempScalar = value;
                    this.hasInvalidScalar = true;
                    this.AddError(nameof(this.Scalar), Resources.MessageInvalidScalarValue);
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether the scalar is readonly.
        /// </summary>
        public bool IsScalarReadOnly => this.DialogViewModel.IsReadOnly;

        /// <summary>
        /// Gets a value indicating whether the short label is readonly.
        /// </summary>
        public bool IsShortLabelReadOnly => true;

        /// <summary>
        /// Gets the contained sub elements.
        /// </summary>
        public ObservableCollection<IValueSpecificationElementWrapper> SubElements { get; } = new ObservableCollection<IValueSpecificationElementWrapper>();

        /// <inheritdoc/>
        bool IValueSpecificationElementWrapper.HasError => this.HasError;

        /// <inheritdoc/>
        public override void Dispose()
        {
            // Each child is disposed before the list is cleared. The element reference is dropped
            // before the base disposal runs.
            foreach (var elementWrapper in this.SubElements)
            {
                elementWrapper.Dispose();
            }

            this.SubElements.Clear();

            this.Element = null;
            base.Dispose();
        }
    }
}
