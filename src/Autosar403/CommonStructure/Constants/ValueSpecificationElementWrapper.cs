/*
 * Wraps one constant value helper as a node in a tree of editable values. The child wrappers are
 * built once, in the constructor. A matrix gets one ValueContElementWrapper per numeric entry, and
 * any other pattern gets one ValueSpecificationElementWrapper per sub element, built recursively.
 * Short label and scalar edits go through the helper's TrySet methods. A failed edit keeps the
 * typed text and records an error under the property name; a successful edit clears both. Getters
 * show pending invalid text first, then the model value if its check passes, and otherwise an
 * empty string.
 */
namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.CommonStructure.Constants
{
    using System.Collections.ObjectModel;
    using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Properties;
    using torneTec.SystemDesk.Core;
    using torneTec.SystemDesk.Core.ParseOverflow;
    using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls;
    using torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase;
    using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
    using torneTec.SystemDesk.DomainModel.SoftwareSystemHelper;
    using torneTec.SystemDesk.GuiFoundation.ViewModels.Dialogs;

    /// <summary>
    /// Wrapper class for value specification elements.
    /// </summary>
    public class ValueSpecificationElementWrapper : ElementWrapperBase<IConstantValueHelper>, IValueSpecificationElementWrapper
    {
        /// <summary>
        /// Filled only by InitSubElements during construction; this class does not rebuild it
        /// afterwards.
        /// </summary>
        private ObservableCollection<IValueSpecificationElementWrapper> subElements;

        /// <summary>
        /// Rejected short label text, shown by the getter while hasInvalidShortLabel is set.
        /// </summary>
        private string tempShortLabel;

        /// <summary>
        /// Set by a failed TrySetShortLabel and cleared only by a successful one.
        /// </summary>
        private bool hasInvalidShortLabel;

        /// <summary>
        /// Rejected scalar text, shown by the getter while hasInvalidScalar is set.
        /// </summary>
        private string tempScalar;

        /// <summary>
        /// Set by a failed TrySetReadableScalar and cleared only by a successful one.
        /// </summary>
        private bool hasInvalidScalar;

        /// <summary>
        /// Initializes a new instance of the <see cref="ValueSpecificationElementWrapper"/> class.
        /// </summary>
        /// <param name="element">The element which will be wrapped.</param>
        /// <param name="dialogViewModel">The dialog view model.</param>
        public ValueSpecificationElementWrapper(IConstantValueHelper element, IPropertyViewModel dialogViewModel)
            : base(element)
        {
            this.DialogViewModel = dialogViewModel;
            this.tempScalar = string.Empty;
            this.tempShortLabel = string.Empty;

            // Runs after DialogViewModel is assigned, because every child wrapper receives it.
            this.InitSubElements();
        }

        /// <summary>
        /// Gets the contained sub elements.
        /// </summary>
        public ObservableCollection<IValueSpecificationElementWrapper> SubElements => this.subElements;

        /// <summary>
        /// Gets or sets the short label.
        /// </summary>
        public string ShortLabel
        {
            get
            {
                // The check decides whether the model's label may be shown; in both branches,
                // pending invalid text takes precedence.
                var shortLabelCheckResult = this.Element.CheckShortLabel();
                if (shortLabelCheckResult)
                {
                    return this.hasInvalidShortLabel ? this.tempShortLabel : this.Element.ShortLabel;
                }

                return this.hasInvalidShortLabel ? this.tempShortLabel : string.Empty;
            }

            set
            {
                // On success, the pending text and the error are cleared; on failure, the value is
                // kept and the error gets the result's MessageText.
                var result = this.Element.TrySetShortLabel(value);

                if (result)
                {
                    this.tempShortLabel = string.Empty;
                    this.hasInvalidShortLabel = false;
                    this.DeleteError(nameof(this.ShortLabel));
                }
                else
                {
                    this.tempShortLabel = value;
                    this.hasInvalidShortLabel = true;
                    this.AddError(nameof(this.ShortLabel), result.MessageText);
                }
            }
        }

        /// <summary>
        /// Gets or sets the readable scalar value.
        /// </summary>
        public string Scalar
        {
            get
            {
                // The check decides whether ReadableScalar may be shown; if it fails and no text
                // is pending, the cell is empty.
                var scalarCheckResult = this.Element.CheckReadableScalar();

                if (scalarCheckResult)
                {
                    return this.hasInvalidScalar ? this.tempScalar : this.Element.ReadableScalar;
                }

                return this.hasInvalidScalar ? this.tempScalar : string.Empty;
            }

            set
            {
                // The helper validates and converts the text; its result decides between clearing
                // the state and storing the text with an error.
                var result = this.Element.TrySetReadableScalar(value);
                if (result)
                {
                    this.tempScalar = string.Empty;
                    this.hasInvalidScalar = false;
                    this.DeleteError(nameof(this.Scalar));
                }
                else
                {
                    this.tempScalar = value;
                    this.hasInvalidScalar = true;
                    this.AddError(nameof(this.Scalar), result.MessageText);
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether the scalar is readonly.
        /// </summary>
        public bool IsScalarReadOnly
        {
            get
            {
                // Dialog-level read-only overrides the pattern check below.
                if (this.DialogViewModel.IsReadOnly)
                {
                    return true;
                }

                // Number and any pattern not listed are editable. Reference, capsuled element,
                // array, record and matrix nodes are read-only as scalars.
                switch (this.Element.GetPattern())
                {
                    case ConstantValuePattern.Number:
                        return false;
                    case ConstantValuePattern.Reference:
                    case ConstantValuePattern.CapsuledElement:
                    case ConstantValuePattern.Array:
                    case ConstantValuePattern.Record:
                    case ConstantValuePattern.Matrix:
                        return true;
                    default:
                        return false;
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether the short label is readonly.
        /// </summary>
        public bool IsShortLabelReadOnly => this.DialogViewModel.IsReadOnly;

        /// <summary>
        /// Gets a value indicating whether the tree node is expanded or collapsed.
        /// </summary>
        public bool IsExpanded => true;

        /// <inheritdoc/>
        bool IValueSpecificationElementWrapper.HasError => this.HasError;

        /// <inheritdoc/>
        public override void Dispose()
        {
            // Disposes the whole subtree recursively, since each child disposes its own children.
            foreach (var elementWrapper in this.SubElements)
            {
                elementWrapper.Dispose();
            }

            this.SubElements.Clear();

            this.Element = null;
            base.Dispose();
        }

        private void InitSubElements()
        {
            this.subElements = new ObservableCollection<IValueSpecificationElementWrapper>();
            // A matrix yields one cell per entry of SwValueCont: six values give children with
            // indices 0 to 5. If the values cannot be read, the matrix gets no children.
            if (this.Element.GetPattern() == ConstantValuePattern.Matrix)
            {
                if (this.Element.SwValueCont.TryGetValues(out var values))
                {
                    for (var i = 0; i < values.Length; i++)
                    {
                        this.subElements.Add(new ValueContElementWrapper(this.Element.SwValueCont, i, this.DialogViewModel));
                    }
                }
            }
            else
            {
                // Each child builds its own children in its constructor, so the full tree exists
                // as soon as the root is created.
                foreach (var element in this.Element.SubElements())
                {
                    this.subElements.Add(new ValueSpecificationElementWrapper(element, this.DialogViewModel));
                }
            }
        }
    }
}
