/*
 * Backs the parameter interface dialog. The Parameters grid view model is built on first read over
 * Element.Parameters and subscribed to that collection's change events so the grid follows the
 * model. BeforeClosingDialog tears it down by unsubscribing, disposing and clearing it before the
 * base close logic runs. New rows come from TryCreateParameterData, which adds a prototype to the
 * interface.
 */
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.DialogBase.Attributes;
using torneTec.SystemDesk.DomainDialogs.EntityFoundation.ViewModelBase;
using torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.DataType;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Datatype;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.PortInterface;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Autosar403.SWComponentTemplate.PortInterface
{
    /// <summary>
    /// View-model for Parameter interface dialog
    /// </summary>
    [EntityType(typeof(IParameterInterface))]
    [License]
    public class ParameterInterfaceViewModel : AbstractPortInterfaceViewModel<IParameterInterface, ParameterInterfaceView>
    {
     
        private GridCollectionViewModel< IParameterDataPrototype, ParameterDataWrapper> parameters;

        /// <summary>
        /// Gets the Parameter Prototypes that this port interface represents. 
        /// </summary>
        ///
        /// <value>
        /// The parameters.
        /// </value>
        public GridCollectionViewModel<IParameterDataPrototype, ParameterDataWrapper> Parameters
        {
            get
            {
                if (parameters == null)
                {
                    // Passes TryCreateParameterData as the factory for new rows, along with this
                    // view model.
                    parameters = new GridCollectionViewModel<IParameterDataPrototype, ParameterDataWrapper>(Element.Parameters, TryCreateParameterData, this);
                    Element.Parameters.CollectionChanged += parameters.OnCollectionChanged;
                }

                return parameters;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ParameterInterfaceViewModel"/> class.
        /// </summary>
        public ParameterInterfaceViewModel()
        {
            MainModuleNumber = 101;
            SubModuleNumber = 710;
            GeneralContextId = 520;
            SpecialDataContextId = 102;
            AdvancedContextId = 100;
        }

        /// <summary>
        /// Befores the closing dialog.
        /// </summary>
        public override void BeforeClosingDialog()
        {

            if (parameters != null)
            {
                // Unsubscribing before Dispose keeps the model collection from holding on to the
                // disposed grid and from raising events into it.
                Element.Parameters.CollectionChanged -= parameters.OnCollectionChanged;
                parameters.Dispose();
                // With the field cleared, a later read of Parameters builds and subscribes a fresh
                // grid.
                parameters = null;
            }

            base.BeforeClosingDialog();
        }

        private IParameterDataPrototype TryCreateParameterData()
        {
            // Gives null when TryAddNew reports failure, so the caller gets either the newly added
            // prototype or null.
            return Element.Parameters.TryAddNew(out IParameterDataPrototype tmp, true) ? tmp : null;
        }
    }
}
