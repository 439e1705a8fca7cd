namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.CommonStructure.Filter
{
    using torneTec.SystemDesk.Components;
    using torneTec.SystemDesk.DomainDialogs.EntityFoundation.DialogBase.Attributes;
    using torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase;
    using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure.Filter;
    using torneTec.SystemDesk.GuiFoundation.Helper.Dialogs;

    /// <summary>
    /// PropertyViewModel for an <see cref="IDataFilter"/> element.
    /// </summary>
    [EntityType(typeof(IDataFilter))]
    [License(LicenseType.All)]
    public class DataFilterViewModel : GeneralEntityPropertyViewModel<IDataFilter, DataFilterView>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DataFilterViewModel"/> class.
        /// </summary>
        public DataFilterViewModel()
        {
            this.MainModuleNumber = 101;
            this.SubModuleNumber = 710;
            this.ContextId = 921;
        }

        /// <summary>
        /// Gets or sets the DataFilterType.
        /// </summary>
        public DataFilterTypeEnumWrapper DataFilterType
        {
            get => GeneralHelper.ConvertEnumToEnum<DataFilterTypeEnumWrapper>(this.Element.DataFilterType.Value);
            set
            {
                // The type must be stored first. The Is*Supported checks below read the stored
                // type, not the incoming value.
                this.Element.DataFilterType.TrySet(GeneralHelper.ConvertEnumToEnum<DataFilterTypeEnum>(value));
                // Any parameter the new filter kind does not use is cleared, so the model never
                // keeps stale values for a kind that ignores them.
                if (!this.IsMaskSupported)
                {
                    this.Element.Mask.TrySet(null);
                }

                if (!this.IsMaskSupported)
                {
                    this.Element.Mask.TrySet(null);
                }

                if (!this.IsMaxSupported)
                {
                    this.Element.Max.TrySet(null);
                }

                if (!this.IsMinSupported)
                {
                    this.Element.Min.TrySet(null);
                }

                if (!this.IsOffsetSupported)
                {
                    this.Element.Offset.TrySet(null);
                }

                if (!this.IsPeriodSupported)
                {
                    this.Element.Period.TrySet(null);
                }

                if (!this.IsXSupported)
                {
                    this.Element.X.TrySet(null);
                }

                // An empty property name notifies every property. This refreshes the cleared
                // values and all Is*Supported flags that enable the editors.
                this.OnPropertyChanged(string.Empty);
            }
        }

        /// <summary>
        /// Gets a value indicating whether IsMaskSupported.
        /// </summary>
        public bool IsMaskSupported => this.Element.DataFilterType.Value == DataFilterTypeEnum.MaskedNewDiffersX || this.Element.DataFilterType.Value == DataFilterTypeEnum.MaskedNewDiffersMaskedOld || this.Element.DataFilterType.Value == DataFilterTypeEnum.MaskedNewEqualsX;

        /// <summary>
        /// Gets or sets the Mask.
        /// </summary>
        public long? Mask
        {
            get => this.Element.Mask.Value;
            set
            {
                this.Element.Mask.TrySet(value);
                this.OnPropertyChanged(nameof(this.Mask));
            }
        }

        /// <summary>
        /// Gets a value indicating whether IsMaxSupported.
        /// </summary>
        public bool IsMaxSupported => this.Element.DataFilterType.Value == DataFilterTypeEnum.NewIsOutside || this.Element.DataFilterType.Value == DataFilterTypeEnum.NewIsWithin;

        /// <summary>
        /// Gets or sets the Max.
        /// </summary>
        public long? Max
        {
            get => this.Element.Max.Value;
            set
            {
                this.Element.Max.TrySet(value);
                this.OnPropertyChanged(nameof(this.Max));
            }
        }

        /// <summary>
        /// Gets a value indicating whether IsMinSupported.
        /// </summary>
        public bool IsMinSupported => this.Element.DataFilterType.Value == DataFilterTypeEnum.NewIsOutside || this.Element.DataFilterType.Value == DataFilterTypeEnum.NewIsWithin;

        /// <summary>
        /// Gets or sets the Min.
        /// </summary>
        public long? Min
        {
            get => this.Element.Min.Value;
            set
            {
                this.Element.Min.TrySet(value);
                this.OnPropertyChanged(nameof(this.Min));
            }
        }

        /// <summary>
        /// Gets a value indicating whether IsOffsetSupported.
        /// </summary>
        public bool IsOffsetSupported => this.Element.DataFilterType.Value == DataFilterTypeEnum.OneEveryN;

        /// <summary>
        /// Gets or sets the Offset.
        /// </summary>
        public uint? Offset
        {
            get => this.Element.Offset.Value;
            set
            {
                this.Element.Offset.TrySet(value);
                this.OnPropertyChanged(nameof(this.Offset));
            }
        }

        /// <summary>
        /// Gets a value indicating whether IsPeriodSupported.
        /// </summary>
        public bool IsPeriodSupported => this.Element.DataFilterType.Value == DataFilterTypeEnum.OneEveryN;

        /// <summary>
        /// Gets or sets the Period.
        /// </summary>
        public uint? Period
        {
            get => this.Element.Period.Value;
            set
            {
                this.Element.Period.TrySet(value);
                this.OnPropertyChanged(nameof(this.Period));
            }
        }

        /// <summary>
        /// Gets a value indicating whether IsXSupported.
        /// </summary>
        public bool IsXSupported => this.Element.DataFilterType.Value == DataFilterTypeEnum.MaskedNewDiffersX || this.Element.DataFilterType.Value == DataFilterTypeEnum.MaskedNewDiffersMaskedOld || this.Element.DataFilterType.Value == DataFilterTypeEnum.MaskedNewEqualsX;

        /// <summary>
        /// Gets or sets the X.
        /// </summary>
        public long? X
        {
            get => this.Element.X.Value;
            set
            {
                this.Element.X.TrySet(value);
                this.OnPropertyChanged(nameof(this.X));
            }
        }

        /// <inheritdoc/>
        public override void BeforeOpeningDialog()
        {
            // Called with false on opening and with true on closing. Keep the two calls paired
            // around the base calls.
            this.AddEntityPropertyChangedEvent(false);
            base.BeforeOpeningDialog();
        }

        /// <inheritdoc/>
        public override void BeforeClosingDialog()
        {
            this.AddEntityPropertyChangedEvent(true);
            base.BeforeClosingDialog();
        }
    }
}
