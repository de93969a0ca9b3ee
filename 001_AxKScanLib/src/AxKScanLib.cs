/*
 * Bridges scanner COM events to .NET events. The multicaster implements KScanLib._DKScanEvents and
 * passes each callback it receives to the matching RaiseOn method of the AxKScan it was built
 * with. Callbacks without arguments are passed on with an empty EventArgs. PageDone and Error wrap
 * their ref arguments in writable state objects, then copy the fields back after raising, so
 * values set on those objects return to the COM caller.
 */
using System;
using System.Runtime.InteropServices;
namespace AxKScanLib
{
	/// <summary>Event State class used in the PageDone event. </summary>
	public class _DKScanEvents_PageDoneEvent
	{
         /// <summary>
         /// These fields stay writable: after the event is raised, the multicaster reads them back
         /// into the caller's ref arguments.
         /// </summary>
         public short nStatus;
         public string strStatus;

         public _DKScanEvents_PageDoneEvent(short nStatus, 
            string strStatus)
         {
            this.nStatus = nStatus;
            this.strStatus = strStatus;
         }
	}

	/// <summary>Event State class used in the Error event. </summary>
	public class _DKScanEvents_ErrorEvent
	{
         public short nError;
         public string strError;

         public _DKScanEvents_ErrorEvent(short nError, 
            string strError)
         {
            this.nError = nError;
            this.strError = strError;
         }
	}

    /// <summary>Wrapper class to propagate the COM events as .NET events. </summary>
	[ClassInterface(ClassInterfaceType.None)]
	public class AxKScanEventMulticaster : KScanLib._DKScanEvents
	{
		/// <summary>
		/// Set once in the constructor and used by every callback, so a null parent makes each
		/// callback throw NullReferenceException.
		/// </summary>
		private AxKScan parent;
		public AxKScanEventMulticaster(AxKScan parent)
		{
			this.parent = parent;
		}
		public virtual void BatchStart()
        {
               System.EventArgs e = new System.EventArgs();
               parent.RaiseOnBatchStart(parent, e);
        }
		public virtual void BatchEnd()
        {
               System.EventArgs e = new System.EventArgs();
               parent.RaiseOnBatchEnd(parent, e);
        }
		public virtual void PageStart()
        {
               System.EventArgs e = new System.EventArgs();
               parent.RaiseOnPageStart(parent, e);
        }
		public virtual void PageEnd()
        {
               System.EventArgs e = new System.EventArgs();
               parent.RaiseOnPageEnd(parent, e);
        }
		public virtual void PageAnnotate()
        {
               System.EventArgs e = new System.EventArgs();
               parent.RaiseOnPageAnnotate(parent, e);
        }
		public virtual void PageDone(ref short nStatus, ref string strStatus)
        {
               _DKScanEvents_PageDoneEvent e = new _DKScanEvents_PageDoneEvent(nStatus, strStatus);
               parent.RaiseOnPageDone(parent, e);
               // Copying back after the raise lets a change made to e reach the COM caller; for
               // example, nStatus set from 0 to 1 returns as 1. Without these two lines the ref
               // arguments keep their original values.
               nStatus = e.nStatus;
               strStatus = e.strStatus;
        }
		public virtual void Error(ref short nError, ref string strError)
        {
               _DKScanEvents_ErrorEvent e = new _DKScanEvents_ErrorEvent(nError, strError);
               // Uses the same wrap, raise and copy-back order as PageDone.
               parent.RaiseOnErrorEvent(parent, e);
               nError = e.nError;
               strError = e.strError;
        }
	    public virtual void Idle()
        {
               System.EventArgs e = new System.EventArgs();
               parent.RaiseOnIdle(parent, e);
        }
	}// EventMulticaster

    /// <summary>Delegate for the Error event</summary>
	public delegate void _DKScanEvents_ErrorEventHandler(object sender, _DKScanEvents_ErrorEvent e);
    /// <summary>Delegate for the PageDone event</summary>
	public delegate void _DKScanEvents_PageDoneEventHandler(object sender, _DKScanEvents_PageDoneEvent e);
}
