/*
 * Wraps a COM class for .NET: KImgpClass passes each call to the COM object, and its Error event
 * reaches .NET through a COM connection point. Subscribing goes through
 * _DKImgpEvents_EventProvider.add_Error. On first use it finds the connection point, then
 * registers a new _DKImgpEvents_SinkHelper and keeps it in a list with its cookie. The sink hands
 * each incoming Error call to the delegate it holds. remove_Error unregisters the matching sink,
 * and once the last one is gone it releases the connection point, so the next subscription starts
 * over.
 */
namespace KimgpLib
{
    using System;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    using System.Collections;

    /// <summary>
    /// Receives the COM Error callbacks for one subscribed handler. Because ClassInterfaceType.None
    /// is set, COM only sees it through the _DKImgpEvents interface it implements.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FHidden)]
    public sealed class _DKImgpEvents_SinkHelper : _DKImgpEvents
    {
        /// <summary>
        /// The handler this sink forwards to. add_Error sets it only after the sink has been
        /// registered, so a callback can arrive while it is still null.
        /// </summary>
        public _DKImgpEvents_ErrorEventHandler m_ErrorDelegate;
        /// <summary>
        /// Registration cookie returned by Advise. remove_Error passes it to Unadvise, so it must
        /// stay as Advise returned it.
        /// </summary>
        public int m_dwCookie;

        /// <summary>
        /// Both arguments are passed by reference, so a handler that changes lError or strError
        /// changes the values that go back to the COM caller.
        /// </summary>
        public void Error(ref int lError, ref string strError)
        {
            // Reading the field into a local once means the null check and the call use the same
            // delegate, even if the field changes in between.
            _DKImgpEvents_ErrorEventHandler errorDelegate = this.m_ErrorDelegate;
            if (errorDelegate != null) errorDelegate(ref lError, ref strError);
        }

        /// <summary>
        /// Internal, so only code in this assembly creates sinks; each one stays inert until
        /// add_Error advises it and sets its delegate.
        /// </summary>
        internal _DKImgpEvents_SinkHelper()
        {
            this.m_dwCookie = 0;
            this.m_ErrorDelegate = null;
        }
    }

    internal sealed partial class _DKImgpEvents_EventProvider : _DKImgpEvents_Event, IDisposable
    {
        /// <summary>
        /// Sinks in the order they were added, each holding its own cookie. It is null before the
        /// first subscription and again after the last one is removed.
        /// </summary>
        private ArrayList m_aEventSinkHelpers;
        /// <summary>
        /// Null until the first add_Error and again after the last remove_Error, and add_Error uses
        /// that null as its signal to call Init.
        /// </summary>
        private IConnectionPoint m_ConnectionPoint = null;
        /// <summary>
        /// The COM object passed to the constructor, kept so Init can look up the connection point
        /// later.
        /// </summary>
        private IConnectionPointContainer m_ConnectionPointContainer;

        /// <summary>
        /// Builds the event interface ID from a byte table, asks the container for that connection
        /// point and starts an empty sink list.
        /// </summary>
        private void Init()
        {
            IConnectionPoint ppCP = null;
            Guid riid = new Guid(new byte[] { 0x62, 0xc4, 40, 0xcd, 0x68, 0x60, 0xcf, 0x11, 0xaf, 0x24, 0, 170, 0, 0x44, 0x2b, 60 });
            // If the container does not support this ID, the lookup fails here and add_Error never
            // registers a sink.
            this.m_ConnectionPointContainer.FindConnectionPoint(ref riid, out ppCP);
            this.m_ConnectionPoint = (IConnectionPoint)ppCP;
            this.m_aEventSinkHelpers = new ArrayList();
        }

        /// <summary>
        /// Each call adds a separate sink, even for a delegate that is already subscribed, so one
        /// handler added twice is called twice per event.
        /// </summary>
        public void add_Error(_DKImgpEvents_ErrorEventHandler handler)
        {
            lock (this)
            {
                int num;
                // The connection point is set up lazily, so a provider with no subscribers holds
                // no connection point.
                if (this.m_ConnectionPoint == null) this.Init();
                _DKImgpEvents_SinkHelper helper = new _DKImgpEvents_SinkHelper();
                // Advise is called before the delegate is stored; the null check in the sink's
                // Error covers any callback that arrives in that gap.
                this.m_ConnectionPoint.Advise(helper, out num);
                helper.m_dwCookie = num;
                // The cookie and the delegate are both set before the sink goes into the list, so
                // remove_Error can match on the delegate and then unregister with the cookie.
                helper.m_ErrorDelegate = handler;
                this.m_aEventSinkHelpers.Add(helper);
            }
        }

        /// <summary>
        /// Only casts the object; an object that is not a connection point container throws
        /// InvalidCastException here, and nothing is registered until add_Error runs.
        /// </summary>
        public _DKImgpEvents_EventProvider(object pCPC)
        {
            this.m_ConnectionPointContainer = (IConnectionPointContainer)pCPC;
        }

        /// <summary>
        /// Runs finalization through reflection, then tells the collector to skip the finalizer so
        /// that cleanup does not run a second time.
        /// </summary>
        public void Dispose()
        {
            // GetMethod finds Object.Finalize, and Invoke on a virtual method calls the most
            // derived override for this instance.
            typeof(object).GetMethod("Finalize", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(this, null);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Removes only the first sink whose delegate equals the handler. If the same handler was
        /// added twice, it takes two calls to remove it. When nothing matches, the method does
        /// nothing.
        /// </summary>
        public void remove_Error(_DKImgpEvents_ErrorEventHandler handler)
        {
            lock (this)
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    // The count is read once before the loop. That is safe because the loop breaks
                    // as soon as it removes an item.
                    for (int i = 0; i < count; i++)
                    {
                        _DKImgpEvents_SinkHelper helper = (_DKImgpEvents_SinkHelper)this.m_aEventSinkHelpers[i];
                        // Delegate equality compares target and method, so a new delegate built
                        // for the same instance method still matches.
                        if ((helper.m_ErrorDelegate != null) && helper.m_ErrorDelegate.Equals(handler))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            // The sink is taken out of the list before Unadvise, so if Unadvise
                            // throws, the list no longer refers to that sink.
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            // count is the size before removal. A value of 1 means the list is now
                            // empty: for example, one sink, count 1, removing it leaves 0, so the
                            // connection point is released and the next add_Error calls Init
                            // again.
                            if (count <= 1)
                            {
                                Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Handler signature for the Error event. BStr marshaling matches the string parameter declared
    /// in _DKImgpEvents, and ComVisible(false) keeps the delegate itself out of COM.
    /// </summary>
    [ComVisible(false)]
    public delegate void _DKImgpEvents_ErrorEventHandler(ref int lError, [MarshalAs(UnmanagedType.BStr)] ref string strError);

    /// <summary>
    /// The runtime creates this class from its Guid. Every member is extern and runs in the COM
    /// object. ComSourceInterfaces names _DKImgpEvents as its event source.
    /// </summary>
    [ComSourceInterfaces("KimgpLib._DKImgpEvents\0\0"), ClassInterface(ClassInterfaceType.None), Guid("FACE0300-0004-11CF-AFBE-00AA006B77CB"), ComImport, TypeLibType((short)0x26)]
    public class KImgpClass : _DKImgp, KImgp, _DKImgpEvents_Event
    {
        // Methods
        [DispId(-552)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void AboutBox();

        // Properties
        [DispId(99)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern short get_PEBarCodeTop(short index);
        /// <summary>
        /// Each indexed property is a get_ and set_ pair with the same DispId, told apart as a
        /// property get or a property put. The short index picks which item is read or written.
        /// </summary>
        [DispId(99)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void set_PEBarCodeTop(short index, short p1);

        [DispId(100)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern short get_PEBarCodeLeft(short index);
        [DispId(100)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void set_PEBarCodeLeft(short index, short p1);

        [DispId(101)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern short get_PEBarCodeType(short index);
        [DispId(101)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void set_PEBarCodeType(short index, short p1);

        /// <summary>
        /// The Deshade and line properties from here on take and return float values, where the bar
        /// code ones use short.
        /// </summary>
        [DispId(103)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern float get_PEDeshadeTop(short index);
        [DispId(103)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void set_PEDeshadeTop(short index, float p1);

        [DispId(104)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern float get_PEDeshadeLeft(short index);
        [DispId(104)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void set_PEDeshadeLeft(short index, float p1);

        [DispId(105)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern float get_PEDeshadeHeight(short index);
        [DispId(105)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void set_PEDeshadeHeight(short index, float p1);

        [DispId(106)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern float get_PEDeshadeWidth(short index);
        [DispId(106)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void set_PEDeshadeWidth(short index, float p1);

        [DispId(107)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern float get_PEDeshadeSize(short index);
        [DispId(107)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void set_PEDeshadeSize(short index, float p1);

        /// <summary>
        /// The HorzLine properties use DispIds 109 to 112, and the VertLine properties use 114 to
        /// 117.
        /// </summary>
        [DispId(109)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern float get_PEHorzLineXCoord(short index);
        [DispId(109)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void set_PEHorzLineXCoord(short index, float p1);

        [DispId(110)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern float get_PEHorzLineYCoord(short index);
        [DispId(110)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void set_PEHorzLineYCoord(short index, float p1);

        [DispId(111)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern float get_PEHorzLineLength(short index);
        [DispId(111)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void set_PEHorzLineLength(short index, float p1);

        [DispId(112)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern float get_PEHorzLineThickness(short index);
        [DispId(112)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void set_PEHorzLineThickness(short index, float p1);

        [DispId(114)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern float get_PEVertLineXCoord(short index);
        [DispId(114)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void set_PEVertLineXCoord(short index, float p1);

        [DispId(115)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern float get_PEVertLineYCoord(short index);
        [DispId(115)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void set_PEVertLineYCoord(short index, float p1);

        [DispId(116)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern float get_PEVertLineLength(short index);
        [DispId(116)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void set_PEVertLineLength(short index, float p1);

        /// <summary>
        /// Like the other setters, this passes p1 as the new value for the item at index, and the
        /// call returns nothing.
        /// </summary>
        [DispId(117)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern float get_PEVertLineThickness(short index);
        [DispId(117)]
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void set_PEVertLineThickness(short index, float p1);
    }
}
