/*
 * Wraps a COM object's connection point container for its event interface: the constructor stores
 * the container, and Init finds the matching connection point and starts an empty sink-helper
 * list.
 */
namespace BIBRW1DLib
{
    using System;
    using System.Collections;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;

    [ComVisible(false)]
    internal sealed class _DBiBrw1DEvents_EventProvider : _DBiBrw1DEvents_Event, IDisposable
    {
        private IConnectionPointContainer m_ConnectionPointContainer;
        private ArrayList m_aEventSinkHelpers;
        private IConnectionPoint m_ConnectionPoint;

        private void Init()
        {
            // FindConnectionPoint looks up the connection point by this interface ID.
            Guid iIDEvents = new Guid("351fa240-bec5-4339-b269-b58524e8783b");
            IConnectionPoint ppCP = null;
            this.m_ConnectionPointContainer.FindConnectionPoint(ref iIDEvents, out ppCP);
            this.m_ConnectionPoint = (IConnectionPoint) ppCP;
            this.m_aEventSinkHelpers = new ArrayList();
        }
        
        public _DBiBrw1DEvents_EventProvider(object RCWObj)
        {
            // The cast throws InvalidCastException if the object lacks IConnectionPointContainer.
            this.m_ConnectionPointContainer = (IConnectionPointContainer) RCWObj;
        }
    
        public void Dispose()
        {
            // Invokes Finalize on this instance through reflection, then suppresses later
            // finalization.
            typeof(object).GetMethod("Finalize", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(this, null);
            GC.SuppressFinalize(this);
        }
    }
}
