using torneTec.SystemDesk.DomainDialogs.EntityFoundation.DialogBase.Attributes;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.DataType;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.PortInterface
{
    /// <summary>
    /// View-model for NvData interface dialog
    /// </summary>
    [EntityType(typeof(INvDataInterface))]
    [License]
    public class NvDataInterfaceViewModel : AbstractPortInterfaceViewModel<INvDataInterface, NvDataInterfaceView>
    {
      
        private GridCollectionViewModel<IVariableDataPrototype, VariableDataWrapper> nvDatas;

        /// <summary>
        /// Gets the non-volatile storage data that this port interface refers to. These non-volatile storage data are required to be part of the RAM mirror memory.
        /// </summary>
        ///
        /// <value>
        /// The Non-volatile storage data
        /// </value>
        public GridCollectionViewModel<IVariableDataPrototype, VariableDataWrapper> NvDatas
        {
            get
            {
                if (nvDatas == null)
                {
                    // Built on first access; new grid rows come from TryCreateParameterData, which
                    // adds directly to the element's list.
                    nvDatas = new GridCollectionViewModel<IVariableDataPrototype, VariableDataWrapper>(Element.NvDatas, TryCreateParameterData, this);
                    // The grid follows changes made to the model list from anywhere, not just from
                    // the grid itself.
                    Element.NvDatas.CollectionChanged += nvDatas.OnCollectionChanged;
                }

                return nvDatas;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="NvDataInterfaceViewModel"/> class.
        /// </summary>
        public NvDataInterfaceViewModel()
        {
            MainModuleNumber = 101;
            SubModuleNumber = 710;
            GeneralContextId = 500;
            SpecialDataContextId = 102;
            AdvancedContextId = 100;
        }

        /// <summary>
        /// Befores the closing dialog.
        /// </summary>
        public override void BeforeClosingDialog()
        {
            if (nvDatas!=null)
            {
                // Unsubscribing before disposal stops the model list from keeping the closed grid
                // alive or calling into it.
                Element.NvDatas.CollectionChanged -= nvDatas.OnCollectionChanged; 
                nvDatas.Dispose();
                // Cleared so that reopening builds and subscribes a new grid.
                nvDatas = null;
            }

            base.BeforeClosingDialog();
        }

        private IVariableDataPrototype TryCreateParameterData()
        {
            // Returns null when the add fails, so the grid adds no row.
            return Element.NvDatas.TryAddNew(out IVariableDataPrototype tmp, true) ? tmp : null;
        }
    }
}
