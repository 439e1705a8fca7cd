/*
 * Makes up part of RunnableViewModel, reacting to tab switches and checking argument symbol errors
 * when OK is pressed. It also adds mode access points, server call points, wait points and
 * internal triggering points to the runnable. Tabs are recognised either by a Tag compared as a
 * string or by a header equal to a resource title. Depending on the tab, cached collections are
 * cleared, disposed or refreshed before the base handler runs. WaitPointWrap turns an IWaitPoint
 * into display columns for a grid.
 */
using System.Linq;
using torneTec.SystemDesk.DomainModel.AUTOSAR;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Composition;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.Controls;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.DialogBase;
using torneTec.SystemDesk.DomainModel.AUTOSAR.CommonStructure;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.SwcInternalBehavior;
using System.Windows;
using System.ComponentModel;
using System.Windows.Media;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.DialogBase.Attributes;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Properties;
using torneTec.SystemDesk.DomainModel.AUTOSAR.DataDictionary;
using torneTec.SystemDesk.DomainModel.EntityFoundation.EntityDescriptors;
using torneTec.SystemDesk.DomainModel.AUTOSAR.GenericStructure.GeneralTemplateClasses;
using torneTec.SystemDesk.DomainModel.EntityFoundation.Core;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using torneTec.SystemDesk.Core;
using Microsoft.Win32;
using System.Windows.Controls;
using System.Linq.Expressions;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.InternalBehavior.Runnable.ExclusiveArea;


namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.InternalBehavior.Runnable
{
    public partial class RunnableViewModel : NamedEntityPropertyViewModel<IRunnableEntity, RunnableView>
    {
        protected override void OnSelectedTabChange()
        {
            
            // The SwAddrMethodRef error is dropped on every tab switch, before any tab-specific
            // work.
            DeleteError("SwAddrMethodRef");


            if (SelectedTabItem != null)
            {
                // Matches either Tag "815" or the data-access header. A tab with Tag "815" also
                // reaches the arguments block below, so one switch both clears data accesses and
                // disposes the arguments.
                if (SelectedTabItem.Tag != null && (SelectedTabItem.Tag.ToString() == "815" || ((SelectedTabItem as HeaderedContentControl).Header).ToString() == Properties.Resources.TabTitleDataAccess))
                {
                    ClearDataAccesses();
                    OnPropertyChanged("DataAccess");

                }

            
                
            }
            if (SelectedTabItem != null && SelectedTabItem.Tag != null)
            {
                // Tags are compared through ToString, so a string or a numeric Tag with the same
                // text both match.
                if (SelectedTabItem.Tag.ToString() == "810")
                {
                    ClearServerCallPointCollection();
                }
            }

            

                if (SelectedTabItem != null)
            {
                if (SelectedTabItem.Tag != null && SelectedTabItem.Tag.ToString() == "815")
                {
                    // Disposes the cached arguments collection and drops the reference, leaving
                    // the field null.
                    if (arguments != null) { arguments.Dispose(); }
                    arguments = null;
                    
                }
                
            }
            if (SelectedTabItem != null)
            {
                // Header matching uses Equals against resource strings, so only a header equal to
                // that title triggers a refresh. At most one branch of this chain runs per switch.
                if ((SelectedTabItem as HeaderedContentControl).Header.Equals(Properties.Resources.TabTitleCalibrationAcccess))
                {
                    ParameterAccess.Refresh();
                }
                else if ((SelectedTabItem as HeaderedContentControl).Header.Equals(Properties.Resources.TabTitleModeSwitchAccess))
                {
                    ModeSwitchPoints.Refresh();
                }
                else if ((SelectedTabItem as HeaderedContentControl).Header.Equals(Properties.Resources.TabTitleExternalTriggeringPoints))
                {
                    ExternalTriggeringPoints.Refresh();
                }
                else if ((SelectedTabItem as HeaderedContentControl).Header.Equals(Properties.Resources.TabTitleInternalTriggeringPoints))
                {
                    InternalTriggeringPoints.Refresh();
                }
                else if ((SelectedTabItem as HeaderedContentControl).Header.Equals(Properties.Resources.TabTitleExclusiveAreas))
                {
                    RefreshExclusiveAreas();
                }
            }
            // The base handler runs last, after all tab-specific clearing and refreshing.
            base.OnSelectedTabChange();
        }

       

        void OnShortNameChanged(object sender, PropertyChangedEventArgs e)
        {
            // Passes the previous short name, then stores the new one, so the next rename treats
            // this name as the old one. Swapping the two lines would pass the new name as the old
            // one.
            RunnableEntityExtension.ModifySymbolAfterRename(Element, oldShortName);
            oldShortName = Element.ShortName.Value;
        }

        protected override void OnOkButtonClicked()
        {
           
            // Clears every error whose key contains "Symbol_". The keys are copied with ToList
            // first, because DeleteError changes errorList while it is being walked.
            foreach (var item in errorList.Keys.ToList().Where(z=> z.Contains("Symbol_")))
            {
                DeleteError(item);
            }
            if (SelectedTabItem != null)
            {
                if (SelectedTabItem.Tag != null)
                {
                   
                    if (SelectedTabItem.Tag.ToString() == "815")
                    {
                        // Counts only faulty arguments, so keys stay consecutive. If the second
                        // and fifth arguments have Symbol errors, they become Symbol_0 and
                        // Symbol_1.
                        int count = 0;
                        foreach (var w in Arguments)
                        {
                            if (w.HasError && w.ErrorList.ContainsKey("Symbol"))
                            {
                                AddError("Symbol_" + (count++), w.ErrorList["Symbol"]);
                            }
                        }
                    }
                }
            }

            // The errors are added before the base OK handling runs, so that handling sees them.
            base.OnOkButtonClicked();
        }

        IModeAccessPoint AddModeAccessPoint()
        {
            IModeAccessPoint md = Element.ModeAccessPoints.AddNew(false);
            return md;
        }
   

        IIdentifiable AddSynchronousServerCallPoint()
        {
            // Delegates to AddOperation with the synchronous kind and returns its result
            // unchanged.
            var returnedItems = AddOperation(ServerCallPointKind.Synchronous);
            
            return returnedItems;
        }

        IWaitPoint? AddWaitPoint()
        {
            IWaitPoint implementation;
            // Returns the new wait point only when TryAddNew succeeds, and null otherwise.
            if (Element.WaitPoints.TryAddNew(out implementation))
            {
                return implementation;
            }

            return null;
        }


        /// <summary>
        /// True only when the event starts on this runnable and its AUTOSAR reference has a Target.
        /// IsStartedByElement below checks the first condition alone.
        /// </summary>
        bool IsStartedByElementWithTarget(IRTEEvent x) => (x.StartOnEventRef.Value == Element) ? (x.StartOnEventRef.AUTOSARReference.Target != null) : false;

        bool IsStartedByElement(IRTEEvent x) => x.StartOnEventRef.Value == Element;

      
     

        IInternalTriggeringPoint AddInternalTriggeringPoint()
        {
            IInternalTriggeringPoint implementation;
            // Same pattern as AddWaitPoint: null when TryAddNew does not add an element.
            if (Element.InternalTriggeringPoints.TryAddNew(out implementation))
            {
                return implementation;
            }

            return null;
        }


        


    }

    /// <summary>
    /// Exposes an IWaitPoint's image, short name, triggering event, timeout and SdDescription for
    /// display.
    /// </summary>
    public class WaitPointWrap : ElementWrapperBase<IWaitPoint>
    {
        [WrapperProperty(Header = "")]
        public ImageSource Image
        {
            get
            {
                return Element.ActualWpfImage.Source;
            }
        }

        [WrapperProperty]
        public string ShortName
        {
            get
            {
                return Element.ShortName.Value;
            }
        }

        [WrapperProperty(Header ="RTE Event")]
        public string TriggerRef
        {
            get
            {
                // An unset trigger shows as "".
                if (Element.TriggerRef.Value != null)
                {
                    return Element.TriggerRef.Value.ShortName.Value;
                }
                return string.Empty;
            }
        }



        [WrapperProperty(Header = "Timeout (s)")]
        public double? Timeout
        {
            get
            {
                // Passed through as a nullable double. The header labels it in seconds.
                return Element.Timeout.Value;
            }
        }

        [WrapperProperty]
        public string Desc
        {
            get
            {
                return Element.SdDescription.Value;
            }
        }
    }


    




  



}
