/*
 * Relays error events from the KimgpLib COM interface into .NET: the multicaster receives Error,
 * wraps its two ref arguments in an event object, passes it to the parent's RaiseOnErrorEvent,
 * then copies the fields back to the caller.
 */
#pragma warning disable 1591

namespace AxKimgpLib {
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    public class _DKImgpEvents_ErrorEvent
    {
        public int lError;

        public string strError;

        public _DKImgpEvents_ErrorEvent(int lError, string strError)
        {
            this.lError = lError;
            this.strError = strError;
        }
    }

    /// <summary>
    /// ClassInterfaceType.None exposes no generated class interface to COM, only the implemented
    /// event interface.
    /// </summary>
    [ClassInterfaceAttribute(ClassInterfaceType.None)]
    public class AxKImgpEventMulticaster : KimgpLib._DKImgpEvents
    {

        AxKImgp parent;

        public AxKImgpEventMulticaster(AxKImgp parent)
        {
            this.parent = parent;
        }

        public virtual void Error(ref int lError, ref string strError)
        {
            _DKImgpEvents_ErrorEvent e = new _DKImgpEvents_ErrorEvent(lError, strError);
            parent.RaiseOnErrorEvent(parent, e);
            // Copying back after handlers run lets changes they make to the event object reach the
            // COM caller through the ref parameters.
            lError = e.lError;
            strError = e.strError;
        }
    }

    
    /// <summary>
    /// The multicaster passes its parent as the sender.
    /// </summary>
    public delegate void _DKImgpEvents_ErrorEventHandler(object sender, _DKImgpEvents_ErrorEvent e);
}
#pragma warning restore 1591
