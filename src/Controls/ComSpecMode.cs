/*
 * Base class for the per-interface modes. Each mode owns a list of row wrappers, fills it in
 * AddPort for a given port, and names the interface element column. GetElements returns the live
 * list, so the view model binds to the same list and clears it directly.
 */
using System;
using System.Collections.Generic;
using torneTec.SystemDesk.DomainModel.AUTOSAR.SWComponentTemplate.Components;

namespace torneTec.SystemDesk.DomainDialogs.SoftwareSystems.Controls
{
    internal abstract class ComSpecMode : IDisposable
    {
        protected internal ComSpecGridControlViewModel ownerView;
        protected internal List<ComSpecRowWrapper> elements = new List<ComSpecRowWrapper>();

        protected ComSpecMode(ComSpecGridControlViewModel view)
        {
            ownerView = view;
        }

        internal abstract void AddPort(IPortPrototype port);

        internal IList<ComSpecRowWrapper> GetElements()
        {
            return elements;
        }

        internal abstract string GetInterfaceElementHeader();

        #region Dispose
        /// <summary>
        /// Disposing releases each row and empties the list, so the mode shows no rows afterwards.
        /// </summary>
        public void Dispose()
        {
            foreach (ComSpecRowWrapper wrapper in GetElements())
            {
                wrapper.Dispose();
            }
            elements.Clear();
        }
        #endregion
    }
}
