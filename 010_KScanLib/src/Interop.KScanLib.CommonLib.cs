/*
 * Bridges the scanner control's COM event connection point to .NET delegates. On first use the
 * event provider's add_ methods find the connection point through Init, then create one sink
 * helper per subscription, Advise it and keep it with its cookie in a shared list. The remove_
 * methods find the first sink holding an equal delegate, Unadvise it and drop it from the list.
 * Callbacks from the connection point arrive on the sink helper, which forwards each one to its
 * stored delegate if set. Every add and remove locks the provider instance, and removing the only
 * remaining sink releases the connection point, so a later add runs Init again.
 */
namespace KScanLib {
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// One instance is created per subscription, and only one of its eight delegate fields is set
    /// for it; the connection point calls every method on every advised sink, and the null checks
    /// make each sink react only to its own event.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class _DKScanEvents_SinkHelper : _DKScanEvents {
        /// <summary>
        /// Each delegate field stays null unless the matching add_ method on the event provider
        /// assigns it; remove_ methods compare against these fields with Equals to find the sink to
        /// drop.
        /// </summary>
        public _DKScanEvents_BatchStartEventHandler m_BatchStartDelegate = null;
        public _DKScanEvents_BatchEndEventHandler m_BatchEndDelegate = null;
        public _DKScanEvents_PageStartEventHandler m_PageStartDelegate = null;
        public _DKScanEvents_PageEndEventHandler m_PageEndDelegate = null;
        public _DKScanEvents_PageAnnotateEventHandler m_PageAnnotateDelegate = null;
        public _DKScanEvents_PageDoneEventHandler m_PageDoneDelegate = null;
        public _DKScanEvents_ErrorEventHandler m_ErrorDelegate = null;
        public _DKScanEvents_IdleEventHandler m_IdleDelegate = null;
        /// <summary>
        /// Holds the cookie returned by IConnectionPoint.Advise for this sink; it is the only
        /// handle the provider passes to Unadvise to disconnect it.
        /// </summary>
        public int m_dwCookie = 0;

        /// <summary>
        /// A null check precedes each forward because a sink advised for a different event has this
        /// delegate null, and because Advise runs before the delegate is assigned.
        /// </summary>
        public void BatchStart() {
            if (this.m_BatchStartDelegate != null) {
                this.m_BatchStartDelegate();
            }
        }

        public void BatchEnd() {
            if (this.m_BatchEndDelegate != null) {
                this.m_BatchEndDelegate();
            }
        }

        public void PageStart() {
            if (this.m_PageStartDelegate != null) {
                this.m_PageStartDelegate();
            }
        }

        public void PageEnd() {
            if (this.m_PageEndDelegate != null) {
                this.m_PageEndDelegate();
            }
        }

        public void PageAnnotate() {
            if (this.m_PageAnnotateDelegate != null) {
                this.m_PageAnnotateDelegate();
            }
        }

        /// <summary>
        /// The index and filename are passed by reference straight through, so a handler that
        /// assigns them changes the values seen by the caller on the COM side.
        /// </summary>
        public void PageDone(ref short index, ref string filename) {
            if (this.m_PageDoneDelegate != null) {
                this.m_PageDoneDelegate(ref index, ref filename);
            }
        }

        /// <summary>
        /// Same by-reference pass-through as PageDone, here for the code and message.
        /// </summary>
        public void Error(ref short code, ref string message) {
            if (this.m_ErrorDelegate != null) {
                this.m_ErrorDelegate(ref code, ref message);
            }
        }

        /// <summary>
        /// Same null-guarded forwarding as the other parameterless events.
        /// </summary>
        public void Idle() {
            if (this.m_IdleDelegate != null) {
                this.m_IdleDelegate();
            }
        }

        /// <summary>
        /// Internal, so only code in this assembly, such as the event provider, creates sinks; all
        /// delegates start null and the cookie starts at 0 until Advise supplies one.
        /// </summary>
        internal _DKScanEvents_SinkHelper() {
            this.m_dwCookie               = 0;
            this.m_BatchStartDelegate     = null;
            this.m_BatchEndDelegate       = null;
            this.m_PageStartDelegate      = null;
            this.m_PageEndDelegate        = null;
            this.m_PageAnnotateDelegate   = null;
            this.m_PageDoneDelegate       = null;
            this.m_ErrorDelegate          = null;
            this.m_IdleDelegate           = null;
        }
    }

    internal sealed partial class _DKScanEvents_EventProvider : _DKScanEvents_Event, IDisposable {
        /// <summary>
        /// Set once by the constructor and used only by Init to look up the event connection point.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;
        /// <summary>
        /// Holds every advised sink; it is null before Init and again after the last sink is
        /// removed, which is why remove_ methods check it for null.
        /// </summary>
        private System.Collections.ArrayList m_aEventSinkHelpers;
        /// <summary>
        /// Null means not yet connected: add_ methods call Init when they see null, and removal of
        /// the only sink releases it and sets it back to null.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;

        /// <summary>
        /// Called only from add_ methods while the lock is held; it resolves the connection point
        /// and starts a fresh, empty sink list, discarding any earlier one.
        /// </summary>
        private void Init() {
            System.Runtime.InteropServices.ComTypes.IConnectionPoint connectionPoint = null;
            var container = this.m_ConnectionPointContainer;
            // The interface identifier of the event interface, given as the 16 raw bytes that the
            // Guid byte-array constructor expects.
            var eventsGuid = new Guid(new byte[] {2, 175, 188, 132, 181, 91, 207, 17, 150, 215, 0, 170, 0, 74, 50, 251});
            // Asks the control's container for the connection point of that event interface; the
            // result is what every sink is advised on.
            container.FindConnectionPoint(ref eventsGuid, out connectionPoint);
            this.m_ConnectionPoint   = connectionPoint;
            this.m_aEventSinkHelpers = new System.Collections.ArrayList();
            return;
        }

        /// <summary>
        /// Each call advises a new sink even for a delegate already subscribed, so subscribing the
        /// same handler twice yields two sinks and two calls per event.
        /// </summary>
        public void add_BatchStart(_DKScanEvents_BatchStartEventHandler value) {
            // Locking the provider instance serializes all add_ and remove_ methods, so the
            // connection point and the sink list change together.
            object lockObject = this;
            System.Threading.Monitor.Enter(lockObject);
            try {
                // Connects on first subscription, or again after the last sink was removed and the
                // connection point released.
                if(this.m_ConnectionPoint == null)
                        this.Init();
                var sinkHelper = new _DKScanEvents_SinkHelper();
                var cookie = 0;
                // The sink is advised before its delegate is set; an event arriving in between
                // finds a null delegate and is ignored.
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie           =  cookie;
                // Only this one delegate is set, so this sink answers BatchStart alone.
                sinkHelper.m_BatchStartDelegate = value;
                // If Advise throws, this line is not reached and the sink is never listed, while
                // the finally block still releases the lock.
                this.m_aEventSinkHelpers.Add(sinkHelper);
            } finally {
                System.Threading.Monitor.Exit(lockObject);
            }
            return;
        }
        
        /// <summary>
        /// Removes at most one sink per call, the first in list order whose BatchStart delegate
        /// equals the given value; a value never added leaves everything unchanged.
        /// </summary>
        public void remove_BatchStart(_DKScanEvents_BatchStartEventHandler value) {
            object lockObject = this;
            System.Threading.Monitor.Enter(lockObject);
            try {
                // The list is null before any add or after the last sink was removed, in which
                // case there is nothing to remove.
                if(this.m_aEventSinkHelpers != null) {
                        // The count is taken before any removal; after a match, it decides whether
                        // the removed sink was the only one.
                        var count = this.m_aEventSinkHelpers.Count;
                    var index = 0;
                    // An empty list returns at once; the finally block still releases the lock.
                    if(index >= count) {
                        return;
                    }
 
                    // Example with three sinks and a match at index 1: index 0 does not match and
                    // becomes 1, index 1 matches and is removed, and since count 3 is greater than
                    // 1 the loop stops with two sinks left.
                    do {
                        var sinkHelper = (_DKScanEvents_SinkHelper)this.m_aEventSinkHelpers[index];
                        // Sinks for other events have this delegate null and are skipped; continue
                        // jumps to the while condition, which ends the loop once every index is
                        // checked.
                        if(sinkHelper.m_BatchStartDelegate == null || (!sinkHelper.m_BatchStartDelegate.Equals(value))) {
                                index = index + 1;
                            continue;
                        }
 
                        // The sink leaves the list before Unadvise, so it is gone from the list
                        // even if Unadvise throws.
                        this.m_aEventSinkHelpers.RemoveAt(index);
                        // Disconnects only this sink on the COM side, using the cookie saved when
                        // it was advised.
                        this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                        // More than one sink was listed, so others remain and the connection point
                        // stays in use.
                        if(count > 1) {
                            break;
                        }
 
                        // Reached only when the removed sink was the only one; the connection
                        // point's runtime callable wrapper is released.
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                        this.m_ConnectionPoint   = null;
                        // Nulling both fields returns the provider to its unconnected state, so
                        // the next add_ call runs Init.
                        this.m_aEventSinkHelpers = null;
                        break;
                    } while(index < count);
                }
            } finally {
                System.Threading.Monitor.Exit(lockObject);
            }
            return;
        }
        
        /// <summary>
        /// Same pattern as add_BatchStart, but the new sink carries a BatchEnd delegate.
        /// </summary>
        public void add_BatchEnd(_DKScanEvents_BatchEndEventHandler value) {
            object lockObject = this;
            System.Threading.Monitor.Enter(lockObject);
            try {
                if(this.m_ConnectionPoint == null)
                        this.Init();
                var sinkHelper = new _DKScanEvents_SinkHelper();
                var cookie = 0;
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie         =  cookie;
                sinkHelper.m_BatchEndDelegate = value;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            } finally {
                System.Threading.Monitor.Exit(lockObject);
            }
            return;
        }
        
        /// <summary>
        /// Same search and release as remove_BatchStart, matching on the BatchEnd delegate.
        /// </summary>
        public void remove_BatchEnd(_DKScanEvents_BatchEndEventHandler value) {
            object lockObject = this;
            System.Threading.Monitor.Enter(lockObject);
            try {
                if(this.m_aEventSinkHelpers != null) {
                        var count = this.m_aEventSinkHelpers.Count;
                    var index = 0;
                    if(index >= count) {
                        return;
                    }
 
                    do {
                        var sinkHelper = (_DKScanEvents_SinkHelper)this.m_aEventSinkHelpers[index];
                        if(sinkHelper.m_BatchEndDelegate == null || (!sinkHelper.m_BatchEndDelegate.Equals(value))) {
                                index = index + 1;
                            continue;
                        }
 
                        this.m_aEventSinkHelpers.RemoveAt(index);
                        this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                        if(count > 1) {
                            break;
                        }
 
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                        this.m_ConnectionPoint   = null;
                        this.m_aEventSinkHelpers = null;
                        break;
                    } while(index < count);
                }
            } finally {
                System.Threading.Monitor.Exit(lockObject);
            }
            return;
        }

        /// <summary>
        /// Same pattern as add_BatchStart, for PageStart.
        /// </summary>
        public void add_PageStart(_DKScanEvents_PageStartEventHandler value) {
            object lockObject = this;
            System.Threading.Monitor.Enter(lockObject);
            try {
                if(this.m_ConnectionPoint == null)
                        this.Init();
                var sinkHelper = new _DKScanEvents_SinkHelper();
                var cookie = 0;
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie          =  cookie;
                sinkHelper.m_PageStartDelegate = value;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            } finally {
                System.Threading.Monitor.Exit(lockObject);
            }
            return;
        }
        
        /// <summary>
        /// Same as remove_BatchStart, matching on the PageStart delegate.
        /// </summary>
        public void remove_PageStart(_DKScanEvents_PageStartEventHandler value) {
            object lockObject = this;
            System.Threading.Monitor.Enter(lockObject);
            try {
                if(this.m_aEventSinkHelpers != null) {
                        var count = this.m_aEventSinkHelpers.Count;
                    var index = 0;
                    if(index >= count) {
                        return;
                    }
 
                    do {
                        var sinkHelper = (_DKScanEvents_SinkHelper)this.m_aEventSinkHelpers[index];
                        if(sinkHelper.m_PageStartDelegate == null || (!sinkHelper.m_PageStartDelegate.Equals(value))) {
                                index = index + 1;
                            continue;
                        }
 
                        this.m_aEventSinkHelpers.RemoveAt(index);
                        this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                        if(count > 1) {
                            break;
                        }
 
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                        this.m_ConnectionPoint   = null;
                        this.m_aEventSinkHelpers = null;
                        break;
                    } while(index < count);
                }
            } finally {
                System.Threading.Monitor.Exit(lockObject);
            }
            return;
        }
        
        /// <summary>
        /// Same pattern as add_BatchStart, for PageEnd.
        /// </summary>
        public void add_PageEnd(_DKScanEvents_PageEndEventHandler value) {
            object lockObject = this;
            System.Threading.Monitor.Enter(lockObject);
            try {
                if(this.m_ConnectionPoint == null)
                        this.Init();
                var sinkHelper = new _DKScanEvents_SinkHelper();
                var cookie = 0;
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie        =  cookie;
                sinkHelper.m_PageEndDelegate = value;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            } finally {
                System.Threading.Monitor.Exit(lockObject);
            }
            return;
        }
        
        /// <summary>
        /// Same as remove_BatchStart, matching on the PageEnd delegate.
        /// </summary>
        public void remove_PageEnd(_DKScanEvents_PageEndEventHandler value) {
            object lockObject = this;
            System.Threading.Monitor.Enter(lockObject);
            try {
                if(this.m_aEventSinkHelpers != null) {
                        var count = this.m_aEventSinkHelpers.Count;
                    var index = 0;
                    if(index >= count) {
                        return;
                    }
 
                    do {
                        var sinkHelper = (_DKScanEvents_SinkHelper)this.m_aEventSinkHelpers[index];
                        if(sinkHelper.m_PageEndDelegate == null || (!sinkHelper.m_PageEndDelegate.Equals(value))) {
                                index = index + 1;
                            continue;
                        }
 
                        this.m_aEventSinkHelpers.RemoveAt(index);
                        this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                        if(count > 1) {
                            break;
                        }
 
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                        this.m_ConnectionPoint   = null;
                        this.m_aEventSinkHelpers = null;
                        break;
                    } while(index < count);
                }
            } finally {
                System.Threading.Monitor.Exit(lockObject);
            }
            return;
        }
        
        /// <summary>
        /// Same pattern as add_BatchStart, for PageAnnotate.
        /// </summary>
        public void add_PageAnnotate(_DKScanEvents_PageAnnotateEventHandler value) {
            object lockObject = this;
            System.Threading.Monitor.Enter(lockObject);
            try {
                if(this.m_ConnectionPoint == null)
                        this.Init();
                var sinkHelper = new _DKScanEvents_SinkHelper();
                var cookie = 0;
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie             =  cookie;
                sinkHelper.m_PageAnnotateDelegate = value;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            } finally {
                System.Threading.Monitor.Exit(lockObject);
            }
            return;
        }
        
        /// <summary>
        /// Same as remove_BatchStart, matching on the PageAnnotate delegate.
        /// </summary>
        public void remove_PageAnnotate(_DKScanEvents_PageAnnotateEventHandler value) {
            object lockObject = this;
            System.Threading.Monitor.Enter(lockObject);
            try {
                if(this.m_aEventSinkHelpers != null) {
                        var count = this.m_aEventSinkHelpers.Count;
                    var index = 0;
                    if(index >= count) {
                        return;
                    }
 
                    do {
                        var sinkHelper = (_DKScanEvents_SinkHelper)this.m_aEventSinkHelpers[index];
                        if(sinkHelper.m_PageAnnotateDelegate == null || (!sinkHelper.m_PageAnnotateDelegate.Equals(value))) {
                                index = index + 1;
                            continue;
                        }
 
                        this.m_aEventSinkHelpers.RemoveAt(index);
                        this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                        if(count > 1) {
                            break;
                        }
 
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                        this.m_ConnectionPoint   = null;
                        this.m_aEventSinkHelpers = null;
                        break;
                    } while(index < count);
                }
            } finally {
                System.Threading.Monitor.Exit(lockObject);
            }
            return;
        }
        
        /// <summary>
        /// Same pattern as add_BatchStart; this sink's delegate receives the index and filename by
        /// reference.
        /// </summary>
        public void add_PageDone(_DKScanEvents_PageDoneEventHandler value) {
            object lockObject = this;
            System.Threading.Monitor.Enter(lockObject);
            try {
                if(this.m_ConnectionPoint == null)
                        this.Init();
                var sinkHelper = new _DKScanEvents_SinkHelper();
                var cookie = 0;
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie          =  cookie;
                sinkHelper.m_PageDoneDelegate = value;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            } finally {
                System.Threading.Monitor.Exit(lockObject);
            }
            return;
        }
        
        /// <summary>
        /// Same as remove_BatchStart, matching on the PageDone delegate.
        /// </summary>
        public void remove_PageDone(_DKScanEvents_PageDoneEventHandler value) {
            object lockObject = this;
            System.Threading.Monitor.Enter(lockObject);
            try {
                if(this.m_aEventSinkHelpers != null) {
                        var count = this.m_aEventSinkHelpers.Count;
                    var index = 0;
                    if(index >= count) {
                        return;
                    }
 
                    do {
                        var sinkHelper = (_DKScanEvents_SinkHelper)this.m_aEventSinkHelpers[index];
                        if(sinkHelper.m_PageDoneDelegate == null || (!sinkHelper.m_PageDoneDelegate.Equals(value))) {
                                index = index + 1;
                            continue;
                        }
 
                        this.m_aEventSinkHelpers.RemoveAt(index);
                        this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                        if(count > 1) {
                            break;
                        }
 
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                        this.m_ConnectionPoint   = null;
                        this.m_aEventSinkHelpers = null;
                        break;
                    } while(index < count);
                }
            } finally {
                System.Threading.Monitor.Exit(lockObject);
            }
            return;
        }

        /// <summary>
        /// Same pattern as add_BatchStart; this sink's delegate receives the code and message by
        /// reference.
        /// </summary>
        public void add_Error(_DKScanEvents_ErrorEventHandler value) {
            object lockObject = this;
            System.Threading.Monitor.Enter(lockObject);
            try {
                if(this.m_ConnectionPoint == null)
                        this.Init();
                var sinkHelper = new _DKScanEvents_SinkHelper();
                var cookie = 0;
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie     =  cookie;
                sinkHelper.m_ErrorDelegate = value;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            } finally {
                System.Threading.Monitor.Exit(lockObject);
            }
            return;
        }
        
        /// <summary>
        /// Same as remove_BatchStart, matching on the Error delegate.
        /// </summary>
        public void remove_Error(_DKScanEvents_ErrorEventHandler value) {
            object lockObject = this;
            System.Threading.Monitor.Enter(lockObject);
            try {
                if(this.m_aEventSinkHelpers != null) {
                        var count = this.m_aEventSinkHelpers.Count;
                    var index = 0;
                    if(index >= count) {
                        return;
                    }
 
                    do {
                        var sinkHelper = (_DKScanEvents_SinkHelper)this.m_aEventSinkHelpers[index];
                        if(sinkHelper.m_ErrorDelegate == null || (!sinkHelper.m_ErrorDelegate.Equals(value))) {
                                index = index + 1;
                            continue;
                        }
 
                        this.m_aEventSinkHelpers.RemoveAt(index);
                        this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                        if(count > 1) {
                            break;
                        }
 
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                        this.m_ConnectionPoint   = null;
                        this.m_aEventSinkHelpers = null;
                        break;
                    } while(index < count);
                }
            } finally {
                System.Threading.Monitor.Exit(lockObject);
            }
            return;
        }
        
        /// <summary>
        /// Same pattern as add_BatchStart, for Idle.
        /// </summary>
        public void add_Idle(_DKScanEvents_IdleEventHandler value) {
            object lockObject = this;
            System.Threading.Monitor.Enter(lockObject);
            try {
                if(this.m_ConnectionPoint == null)
                        this.Init();
                var sinkHelper = new _DKScanEvents_SinkHelper();
                var cookie = 0;
                this.m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie     =  cookie;
                sinkHelper.m_IdleDelegate = value;
                this.m_aEventSinkHelpers.Add(sinkHelper);
            } finally {
                System.Threading.Monitor.Exit(lockObject);
            }
            return;
        }
        
        /// <summary>
        /// Same as remove_BatchStart, matching on the Idle delegate; like the others it releases
        /// the connection point when the removed sink was the only one.
        /// </summary>
        public void remove_Idle(_DKScanEvents_IdleEventHandler value) {
            object lockObject = this;
            System.Threading.Monitor.Enter(lockObject);
            try {
                if(this.m_aEventSinkHelpers != null) {
                        var count = this.m_aEventSinkHelpers.Count;
                    var index = 0;
                    if(index >= count) {
                        return;
                    }
 
                    do {
                        var sinkHelper = (_DKScanEvents_SinkHelper)this.m_aEventSinkHelpers[index];
                        if(sinkHelper.m_IdleDelegate == null || (!sinkHelper.m_IdleDelegate.Equals(value))) {
                                index = index + 1;
                            continue;
                        }
 
                        this.m_aEventSinkHelpers.RemoveAt(index);
                        this.m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                        if(count > 1) {
                            break;
                        }
 
                        System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                        this.m_ConnectionPoint   = null;
                        this.m_aEventSinkHelpers = null;
                        break;
                    } while(index < count);
                }
            } finally {
                System.Threading.Monitor.Exit(lockObject);
            }
            return;
        }

        /// <summary>
        /// Only stores the container; the cast throws InvalidCastException if the object does not
        /// implement IConnectionPointContainer, and no connection point is sought until the first
        /// add_ call.
        /// </summary>
        public _DKScanEvents_EventProvider(object connectionPointContainer) {
            this.m_ConnectionPointContainer = (System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)connectionPointContainer;
        }
        
        /// <summary>
        /// Invokes the protected Finalize declared on object against this instance through
        /// reflection, then tells the garbage collector not to run a finalizer for it.
        /// </summary>
        public void Dispose() {
           typeof(object).GetMethod("Finalize", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(this, null);
           System.GC.SuppressFinalize(this);
        }
    }
}
