/*
 * Exposes one compu scale element as string properties for grid editing, adding a short label,
 * mask, constant text and symbol to the limits and description handled by
 * CompuMethodElementWrapper. ShortLabel, CompuConst and Symbol pass edits to the element's TrySet
 * calls. When a value is rejected, the wrapper keeps the typed text and an error keyed by the
 * property name; when it is accepted, the wrapper clears both. Every setter raises a change
 * notification naming its property, so the grid re-reads the getter and shows either the stored
 * value or the rejected text. CheckOwnerElement in the base class can empty ErrorList, after which
 * these getters return stored values again.
 */
using System;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.ComputationMethod
{
    public class BitfieldTextScalesElementWrapper : CompuMethodElementWrapper
    {
        /// <summary>
        /// Last text the element rejected for ShortLabel; it is returned only while
        /// hasInvalidShortLabel is set and ErrorList still holds a ShortLabel entry.
        /// </summary>
        private string tempShortLabel;

        private bool hasInvalidShortLabel;

        /// <summary>
        /// Same kept-text and flag pair as for ShortLabel, here for CompuConst.
        /// </summary>
        private string tempCompuConst;

        private bool hasInvalidCompuConst;

        /// <summary>
        /// Same kept-text and flag pair, for Symbol.
        /// </summary>
        private string tempSymbol;

        private bool hasInvalidSymbol;

        public BitfieldTextScalesElementWrapper()
        {
        }

        public BitfieldTextScalesElementWrapper(Func<DomainModel.EntityFoundation.Core.ElementCheckResult> checkOwnerElement) : base(checkOwnerElement)
        {
        }

        [WrapperProperty]
        public string ShortLabel
        {
            get
            {
                // While the last edit was rejected and its error is listed, show the rejected text
                // rather than the stored label, so the user can correct it.
                if (hasInvalidShortLabel && ErrorList.ContainsKey("ShortLabel"))
                {
                    return tempShortLabel;
                }

                // With no element or no stored label, an empty string is shown instead of null.
                if (base.Element is null || base.Element.ShortLabel.Value is null)
                {
                    return string.Empty;
                }

                return base.Element.ShortLabel.Value;
            }
            set
            {
                // The result tests as true on success and carries MessageText, which becomes the
                // error entry on failure.
                var temp = base.Element.TrySetShortLabel(value);
                if (temp)
                {
                    tempShortLabel = string.Empty;
                    hasInvalidShortLabel = false;
                    DeleteError("ShortLabel");
                }
                else
                {
                    // Keeping the rejected value lets the getter echo it, so the cell does not
                    // jump back to the old label while the error is listed.
                    tempShortLabel = value;
                    hasInvalidShortLabel = true;
                    AddError("ShortLabel", temp.MessageText);
                }

                // Raised on success and failure alike, with the element as sender.
                OnPropertyChanged(Element, new System.ComponentModel.PropertyChangedEventArgs("ShortLabel"));
            }
        }

        [WrapperProperty]
        public ulong? Mask
        {
            get
            {
                // Null when no element is wrapped or no mask is stored.
                return Element?.Mask.Value;
            }
            set
            {
                // Unlike the text properties, a rejected mask leaves no error entry and no kept
                // value, so the cell re-reads the stored mask.
                _ = base.Element.Mask.TrySet(value);
                OnPropertyChanged(Element, new System.ComponentModel.PropertyChangedEventArgs("Mask"));
            }
        }

        /// <summary>
        /// These overrides only attach WrapperProperty; reading and writing stay with the base
        /// class.
        /// </summary>
        [WrapperProperty]
        public override string LowerLimit
        {
            get
            {
                return base.LowerLimit;
            }
            set
            {
                base.LowerLimit = value;
            }
        }

        [WrapperProperty]
        public override string UpperLimit
        {
            get
            {
                return base.UpperLimit;
            }
            set
            {
                base.UpperLimit = value;
            }
        }

        [WrapperProperty]
        public string CompuConst
        {
            get
            {
                // Same rejected-text rule as ShortLabel.
                if (hasInvalidCompuConst && ErrorList.ContainsKey("CompuConst"))
                {
                    return tempCompuConst;
                }

                if (base.Element is null || base.Element.CompuConst.Value is null)
                {
                    return string.Empty;
                }

                // The constant's text is the Vt value inside the CompuConst object.
                return base.Element.CompuConst.Value.Vt.Value;
            }
            set
            {
                // SetNew is called first so that Value is non-null before Vt is written; nothing
                // removes it again if the text is then rejected.
                if (base.Element.CompuConst.Value is null)
                {
                    base.Element.CompuConst.SetNew(true);
                }

                var temp = base.Element.CompuConst.Value.Vt.TrySet(value);
                if (temp)
                {
                    tempCompuConst = string.Empty;
                    hasInvalidCompuConst = false;
                    DeleteError("CompuConst");
                }
                else
                {
                    tempCompuConst = value;
                    hasInvalidCompuConst = true;
                    AddError("CompuConst", temp.MessageText);
                }

                OnPropertyChanged(Element, new System.ComponentModel.PropertyChangedEventArgs("CompuConst"));
            }
        }

        [WrapperProperty]
        public string Symbol
        {
            get
            {
                if (hasInvalidSymbol && ErrorList.ContainsKey("Symbol"))
                {
                    return tempSymbol;
                }

                if (base.Element is null || base.Element.Symbol.Value is null)
                {
                    return string.Empty;
                }

                return base.Element.Symbol.Value;
            }
            set
            {
                // Same accept-or-keep handling as ShortLabel, through the element's TrySetSymbol.
                var temp = base.Element.TrySetSymbol(value);
                if (temp)
                {
                    tempSymbol = string.Empty;
                    hasInvalidSymbol = false;
                    DeleteError("Symbol");
                }
                else
                {
                    tempSymbol = value;
                    hasInvalidSymbol = true;
                    AddError("Symbol", temp.MessageText);
                }

                OnPropertyChanged(Element, new System.ComponentModel.PropertyChangedEventArgs("Symbol"));
            }
        }

        /// <summary>
        /// Overridden only to carry WrapperProperty, like the limits.
        /// </summary>
        [WrapperProperty]
        public override string Desc
        {
            get
            {
                return base.Desc;
            }
            set
            {
                base.Desc = value;
            }
        }
    }

}
