/*
 * Bridges COM connection-point callbacks from the scanning component into .NET delegates, and
 * declares the COM interfaces for scans, detector selection, raster sizes and alternating scan
 * acquisition. Each event interface has a sink helper, which implements that interface and
 * forwards each callback to a stored delegate, and an event provider that subscribes sinks. On the
 * first add, a provider's Init looks up the connection point on a container it holds only by weak
 * reference. Each add then creates a new sink, calls Advise, keeps the returned cookie on the sink
 * and appends the sink to a list. Each remove unadvises the first sink whose delegate equals the
 * handler, and releases the connection point once the list is empty so that the next add starts
 * over. All add and remove calls lock on the provider instance.
 */
namespace IomAcquisitionScanRCW {
    using System;
    using System.Collections;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.CustomMarshalers;
    using IomAcquisitionCoreRCW;
    using Fei.Common.gen;
    using Fei.Imaging.gen.Scanning;

    /// <summary>
    /// The COM source calls this object back for every event on the interface, but each instance
    /// forwards only the event whose delegate field its provider has set.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    public sealed class IScanEvents_SinkHelper : IScanEvents {
        /// <summary>
        /// Assigned by the provider only on sinks created for this event, and left null on sinks
        /// created for the other event, so those sinks ignore this callback.
        /// </summary>
        public IScanEvents_OnIsAvailableChangedEventHandler m_OnIsAvailableChangedDelegate = null;
        public IScanEvents_OnIdleScanPatternChangedEventHandler m_OnIdleScanPatternChangedDelegate = null;
        /// <summary>
        /// Holds the value returned by Advise until remove passes it to Unadvise. It stays zero
        /// until Advise sets it.
        /// </summary>
        public int m_dwCookie = 0;

        /// <summary>
        /// The constructor is internal, so only code in this assembly, such as the providers below,
        /// can create sinks.
        /// </summary>
        internal IScanEvents_SinkHelper() {
        }

        /// <summary>
        /// Called by the COM source on every advised sink. The null check turns the call into a
        /// no-op on sinks made for the other event, and also on a sink that has been advised but
        /// has not yet had its delegate assigned.
        /// </summary>
        public void OnIsAvailableChanged(bool IsAvailable) {
            if (m_OnIsAvailableChangedDelegate != null)
                m_OnIsAvailableChangedDelegate(IsAvailable);
        }

        /// <summary>
        /// The pattern object is passed to the handler exactly as it arrives from the COM side.
        /// </summary>
        public void OnIdleScanPatternChanged(IPattern pIPattern) {
            if (m_OnIdleScanPatternChangedDelegate != null)
                m_OnIdleScanPatternChangedDelegate(pIPattern);
        }
    }

    internal sealed partial class IScanEvents_EventProvider : IScanEvents_Event, IDisposable {
        /// <summary>
        /// A weak reference, so this provider does not by itself keep the container alive. Init
        /// reads Target and calls it directly, so the container must still exist when the first
        /// handler is added.
        /// </summary>
        private WeakReference m_wkConnectionPointContainer = null;
        /// <summary>
        /// Holds every sink advised through this provider, in order of addition. It is null before
        /// the first add and again after the last sink is removed, and the remove methods treat
        /// null as nothing to remove.
        /// </summary>
        private ArrayList m_aEventSinkHelpers = null;
        /// <summary>
        /// A null value means not yet connected or fully released, and the add methods use that to
        /// decide whether to call Init.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint = null;

        private void Init() {
            // These 16 bytes form the interface ID that the container uses to select the
            // connection point for this event interface.
            Guid g = new Guid(new byte[] {79,60,75,102,95,186,18,77,129,25,43,221,150,14,190,171});
            System.Runtime.InteropServices.ComTypes.IConnectionPointContainer pCPC = (System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)m_wkConnectionPointContainer.Target;
            pCPC.FindConnectionPoint(ref g, out m_ConnectionPoint);
            // The list is created together with the connection point, so the two are non-null at
            // the same times.
            m_aEventSinkHelpers = new ArrayList();
        }

        /// <summary>
        /// Every call advises a new sink, even for a handler that is already subscribed. Adding the
        /// same handler twice therefore yields two sinks and two cookies, and the handler is then
        /// called twice per event until it has been removed twice.
        /// </summary>
        public void add_OnIsAvailableChanged(IScanEvents_OnIsAvailableChangedEventHandler handler) {
            lock (this) {
                if (null == m_ConnectionPoint)
                    Init();
                IScanEvents_SinkHelper sinkHelper = new IScanEvents_SinkHelper();
                // Advise writes the cookie straight into the sink's field, and remove later hands
                // that value to Unadvise.
                m_ConnectionPoint.Advise(sinkHelper, out sinkHelper.m_dwCookie);
                sinkHelper.m_OnIsAvailableChangedDelegate = handler;
                m_aEventSinkHelpers.Add(sinkHelper);
            }
        }

        /// <summary>
        /// Removes at most one subscription: the first sink in list order whose delegate for this
        /// event equals the handler. A handler that was never added is ignored.
        /// </summary>
        public void remove_OnIsAvailableChanged(IScanEvents_OnIsAvailableChangedEventHandler handler) {
            lock (this) {
                if (null == m_aEventSinkHelpers)
                    return;
                // The count is read before any removal. The loop breaks immediately after
                // RemoveAt, so the shrunken list is never indexed with the old count.
                int count = m_aEventSinkHelpers.Count;
                for (int index = 0; index < count; index++) {
                    IScanEvents_SinkHelper sinkHelper = (IScanEvents_SinkHelper)m_aEventSinkHelpers[index];
                    // Delegate equality compares target and method, so an equal delegate created
                    // elsewhere also matches. Sinks made for the other event have null here and
                    // are skipped.
                    if (( null != sinkHelper.m_OnIsAvailableChangedDelegate) && (sinkHelper.m_OnIsAvailableChangedDelegate.Equals(handler))) {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                        // The count is the list size before RemoveAt, so a value of 1 means the
                        // list is now empty. For example, with one sink for each event, the first
                        // remove sees 2 and keeps the connection, while the second sees 1 and
                        // releases it.
                        if (1 == count) {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                            // Clearing both fields sends the next add back through Init, which
                            // fetches a fresh connection point and creates a new list.
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// This event shares the connection point and the sink list with OnIsAvailableChanged, but
        /// each subscription still gets a sink of its own.
        /// </summary>
        public void add_OnIdleScanPatternChanged(IScanEvents_OnIdleScanPatternChangedEventHandler handler) {
            lock (this) {
                if (null == m_ConnectionPoint)
                    Init();
                IScanEvents_SinkHelper sinkHelper = new IScanEvents_SinkHelper();
                m_ConnectionPoint.Advise(sinkHelper, out sinkHelper.m_dwCookie);
                sinkHelper.m_OnIdleScanPatternChangedDelegate = handler;
                m_aEventSinkHelpers.Add(sinkHelper);
            }
        }

        /// <summary>
        /// This matches only on the idle-pattern delegate, so it never removes a sink created for
        /// OnIsAvailableChanged, even when the same handler object was added to both events.
        /// </summary>
        public void remove_OnIdleScanPatternChanged(IScanEvents_OnIdleScanPatternChangedEventHandler handler) {
            lock (this) {
                if (null == m_aEventSinkHelpers)
                    return;
                int count = m_aEventSinkHelpers.Count;
                for (int index = 0; index < count; index++) {
                    IScanEvents_SinkHelper sinkHelper = (IScanEvents_SinkHelper)m_aEventSinkHelpers[index];
                    if (( null != sinkHelper.m_OnIdleScanPatternChangedDelegate) && (sinkHelper.m_OnIdleScanPatternChangedDelegate.Equals(handler))) {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                        if (1 == count) {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// The cast throws if the container does not implement IConnectionPointContainer. Nothing
        /// is connected yet, because that waits for the first add. The false argument makes this a
        /// short weak reference, one that does not track resurrection.
        /// </summary>
        public IScanEvents_EventProvider(object container) {
            m_wkConnectionPointContainer = new WeakReference((System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)container, false);
        }

        /// <summary>
        /// This runs Finalize directly and then tells the garbage collector not to run this
        /// object's finalizer again.
        /// </summary>
        public void Dispose() {
            Finalize();
            GC.SuppressFinalize(this);
        }
    }

    /// <summary>
    /// This sink carries three delegate fields, and each instance has only the one set that its
    /// provider's add method assigned. The other two callbacks reach the instance but do nothing.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    public sealed class IScanTaskEvents_SinkHelper : IScanTaskEvents {
        public IScanTaskEvents_OnStateChangedEventHandler m_OnStateChangedDelegate = null;
        public IScanTaskEvents_OnErrorEventHandler m_OnErrorDelegate = null;
        public IScanTaskEvents_OnScanStateChangedEventHandler m_OnScanStateChangedDelegate = null;
        /// <summary>
        /// Same role as the cookie on the scan-events sink. Its value comes from Advise and goes
        /// back through Unadvise.
        /// </summary>
        public int m_dwCookie = 0;

        internal IScanTaskEvents_SinkHelper() {
        }

        /// <summary>
        /// The task state is passed through unchanged to the handler.
        /// </summary>
        public void OnStateChanged(IomAcquisitionCoreRCW.TaskState argTaskState) {
            if (m_OnStateChangedDelegate != null)
                m_OnStateChangedDelegate(argTaskState);
        }

        /// <summary>
        /// This callback carries no arguments, so the handler learns only that the event happened.
        /// </summary>
        public void OnError() {
            if (m_OnErrorDelegate != null)
                m_OnErrorDelegate();
        }

        public void OnScanStateChanged(ScanState ScanState) {
            if (m_OnScanStateChangedDelegate != null)
                m_OnScanStateChangedDelegate(ScanState);
        }
    }

    internal sealed partial class IScanTaskEvents_EventProvider : IScanTaskEvents_Event, IDisposable {
        /// <summary>
        /// These three fields follow the same rules as in the scan-events provider: a weak
        /// container, a list that is null when nothing is subscribed, and a connection point that
        /// is null until Init.
        /// </summary>
        private WeakReference m_wkConnectionPointContainer = null;
        private ArrayList m_aEventSinkHelpers = null;
        private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint = null;

        private void Init() {
            // These bytes are the interface ID for the task-event connection point. Because they
            // differ from the scan provider's ID, the container returns a different connection
            // point here.
            Guid g = new Guid(new byte[] {243,218,159,117,7,106,151,64,160,146,250,5,111,112,142,170});
            System.Runtime.InteropServices.ComTypes.IConnectionPointContainer pCPC = (System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)m_wkConnectionPointContainer.Target;
            pCPC.FindConnectionPoint(ref g, out m_ConnectionPoint);
            m_aEventSinkHelpers = new ArrayList();
        }

        /// <summary>
        /// All three task events share one connection point and one list, so the connection is
        /// released only when the last sink for any of the three has been removed.
        /// </summary>
        public void add_OnStateChanged(IScanTaskEvents_OnStateChangedEventHandler handler) {
            lock (this) {
                if (null == m_ConnectionPoint)
                    Init();
                IScanTaskEvents_SinkHelper sinkHelper = new IScanTaskEvents_SinkHelper();
                m_ConnectionPoint.Advise(sinkHelper, out sinkHelper.m_dwCookie);
                sinkHelper.m_OnStateChangedDelegate = handler;
                m_aEventSinkHelpers.Add(sinkHelper);
            }
        }

        /// <summary>
        /// Matching looks only at this event's delegate field, so a sink for OnError or
        /// OnScanStateChanged is never removed here, whatever its handler.
        /// </summary>
        public void remove_OnStateChanged(IScanTaskEvents_OnStateChangedEventHandler handler) {
            lock (this) {
                if (null == m_aEventSinkHelpers)
                    return;
                int count = m_aEventSinkHelpers.Count;
                for (int index = 0; index < count; index++) {
                    IScanTaskEvents_SinkHelper sinkHelper = (IScanTaskEvents_SinkHelper)m_aEventSinkHelpers[index];
                    if (( null != sinkHelper.m_OnStateChangedDelegate) && (sinkHelper.m_OnStateChangedDelegate.Equals(handler))) {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                        if (1 == count) {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// As with the other adds, each call advises a new sink and stores only the error delegate
        /// on it.
        /// </summary>
        public void add_OnError(IScanTaskEvents_OnErrorEventHandler handler) {
            lock (this) {
                if (null == m_ConnectionPoint)
                    Init();
                IScanTaskEvents_SinkHelper sinkHelper = new IScanTaskEvents_SinkHelper();
                m_ConnectionPoint.Advise(sinkHelper, out sinkHelper.m_dwCookie);
                sinkHelper.m_OnErrorDelegate = handler;
                m_aEventSinkHelpers.Add(sinkHelper);
            }
        }

        /// <summary>
        /// The count of 1 checked inside refers to the combined list for all three task events, not
        /// to OnError subscriptions alone.
        /// </summary>
        public void remove_OnError(IScanTaskEvents_OnErrorEventHandler handler) {
            lock (this) {
                if (null == m_aEventSinkHelpers)
                    return;
                int count = m_aEventSinkHelpers.Count;
                for (int index = 0; index < count; index++) {
                    IScanTaskEvents_SinkHelper sinkHelper = (IScanTaskEvents_SinkHelper)m_aEventSinkHelpers[index];
                    if (( null != sinkHelper.m_OnErrorDelegate) && (sinkHelper.m_OnErrorDelegate.Equals(handler))) {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                        if (1 == count) {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// A handler added here receives only scan-state changes, even though its sink also
        /// receives the other two task callbacks.
        /// </summary>
        public void add_OnScanStateChanged(IScanTaskEvents_OnScanStateChangedEventHandler handler) {
            lock (this) {
                if (null == m_ConnectionPoint)
                    Init();
                IScanTaskEvents_SinkHelper sinkHelper = new IScanTaskEvents_SinkHelper();
                m_ConnectionPoint.Advise(sinkHelper, out sinkHelper.m_dwCookie);
                sinkHelper.m_OnScanStateChangedDelegate = handler;
                m_aEventSinkHelpers.Add(sinkHelper);
            }
        }

        /// <summary>
        /// Removing the last sink of any kind releases the shared connection point. A later add to
        /// any of the three events reconnects through Init.
        /// </summary>
        public void remove_OnScanStateChanged(IScanTaskEvents_OnScanStateChangedEventHandler handler) {
            lock (this) {
                if (null == m_aEventSinkHelpers)
                    return;
                int count = m_aEventSinkHelpers.Count;
                for (int index = 0; index < count; index++) {
                    IScanTaskEvents_SinkHelper sinkHelper = (IScanTaskEvents_SinkHelper)m_aEventSinkHelpers[index];
                    if (( null != sinkHelper.m_OnScanStateChangedDelegate) && (sinkHelper.m_OnScanStateChangedDelegate.Equals(handler))) {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                        if (1 == count) {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// The container is held weakly, just as in the scan-events provider, and it is not
        /// contacted until an add is made.
        /// </summary>
        public IScanTaskEvents_EventProvider(object container) {
            m_wkConnectionPointContainer = new WeakReference((System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)container, false);
        }

        /// <summary>
        /// Runs Finalize and then suppresses the finalizer, the same as the other providers.
        /// </summary>
        public void Dispose() {
            Finalize();
            GC.SuppressFinalize(this);
        }
    }

    /// <summary>
    /// A sink for the second task-event interface. Like the other sinks, each instance forwards
    /// only the callback whose delegate was assigned to it.
    /// </summary>
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class IScanTaskEvents2_SinkHelper : IScanTaskEvents2 {
        public IScanTaskEvents2_OnStoppedEventHandler m_OnStoppedDelegate = null;
        public IScanTaskEvents2_OnFailedEventHandler m_OnFailedDelegate = null;
        public IScanTaskEvents2_OnWaitingEventHandler m_OnWaitingDelegate = null;
        public int m_dwCookie = 0;

        internal IScanTaskEvents2_SinkHelper() {
        }

        public void OnStopped() {
            if (m_OnStoppedDelegate != null)
                m_OnStoppedDelegate();
        }

        /// <summary>
        /// The numeric code and the text arrive unchanged from the COM source and go to the handler
        /// as they are. A sink made for another event drops them.
        /// </summary>
        public void OnFailed(int hr, string description) {
            if (m_OnFailedDelegate != null)
                m_OnFailedDelegate(hr, description);
        }

        public void OnWaiting() {
            if (m_OnWaitingDelegate != null)
                m_OnWaitingDelegate();
        }
    }

    internal sealed partial class IScanTaskEvents2_EventProvider : IScanTaskEvents2_Event, IDisposable {
        /// <summary>
        /// This provider's state follows the same lifecycle as the other two providers, but it is
        /// separate from them, so its subscriptions never share a connection point with them.
        /// </summary>
        private WeakReference m_wkConnectionPointContainer = null;
        private ArrayList m_aEventSinkHelpers = null;
        private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint = null;

        private void Init() {
            // These bytes are the interface ID that selects this interface's connection point on
            // the container.
            Guid g = new Guid(new byte[] {21,0,74,250,249,22,27,70,163,182,249,225,9,126,91,216});
            System.Runtime.InteropServices.ComTypes.IConnectionPointContainer pCPC = (System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)m_wkConnectionPointContainer.Target;
            pCPC.FindConnectionPoint(ref g, out m_ConnectionPoint);
            m_aEventSinkHelpers = new ArrayList();
        }

        /// <summary>
        /// The first add for OnStopped, OnFailed or OnWaiting, whichever comes first, triggers Init
        /// for all three.
        /// </summary>
        public void add_OnStopped(IScanTaskEvents2_OnStoppedEventHandler handler) {
            lock (this) {
                if (null == m_ConnectionPoint)
                    Init();
                IScanTaskEvents2_SinkHelper sinkHelper = new IScanTaskEvents2_SinkHelper();
                m_ConnectionPoint.Advise(sinkHelper, out sinkHelper.m_dwCookie);
                sinkHelper.m_OnStoppedDelegate = handler;
                m_aEventSinkHelpers.Add(sinkHelper);
            }
        }

        /// <summary>
        /// Only one matching sink is removed per call, so a handler added twice must be removed
        /// twice.
        /// </summary>
        public void remove_OnStopped(IScanTaskEvents2_OnStoppedEventHandler handler) {
            lock (this) {
                if (null == m_aEventSinkHelpers)
                    return;
                int count = m_aEventSinkHelpers.Count;
                for (int index = 0; index < count; index++) {
                    IScanTaskEvents2_SinkHelper sinkHelper = (IScanTaskEvents2_SinkHelper)m_aEventSinkHelpers[index];
                    if (( null != sinkHelper.m_OnStoppedDelegate) && (sinkHelper.m_OnStoppedDelegate.Equals(handler))) {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                        if (1 == count) {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// The failure delegate is stored only on the new sink, and that sink ignores the stopped
        /// and waiting callbacks.
        /// </summary>
        public void add_OnFailed(IScanTaskEvents2_OnFailedEventHandler handler) {
            lock (this) {
                if (null == m_ConnectionPoint)
                    Init();
                IScanTaskEvents2_SinkHelper sinkHelper = new IScanTaskEvents2_SinkHelper();
                m_ConnectionPoint.Advise(sinkHelper, out sinkHelper.m_dwCookie);
                sinkHelper.m_OnFailedDelegate = handler;
                m_aEventSinkHelpers.Add(sinkHelper);
            }
        }

        /// <summary>
        /// When the removed sink was the only one left in the list, the connection point is
        /// released and both fields are reset.
        /// </summary>
        public void remove_OnFailed(IScanTaskEvents2_OnFailedEventHandler handler) {
            lock (this) {
                if (null == m_aEventSinkHelpers)
                    return;
                int count = m_aEventSinkHelpers.Count;
                for (int index = 0; index < count; index++) {
                    IScanTaskEvents2_SinkHelper sinkHelper = (IScanTaskEvents2_SinkHelper)m_aEventSinkHelpers[index];
                    if (( null != sinkHelper.m_OnFailedDelegate) && (sinkHelper.m_OnFailedDelegate.Equals(handler))) {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                        if (1 == count) {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Like the other adds, this one advises before assigning the delegate, so a callback
        /// arriving in between finds a null field and is skipped.
        /// </summary>
        public void add_OnWaiting(IScanTaskEvents2_OnWaitingEventHandler handler) {
            lock (this) {
                if (null == m_ConnectionPoint)
                    Init();
                IScanTaskEvents2_SinkHelper sinkHelper = new IScanTaskEvents2_SinkHelper();
                m_ConnectionPoint.Advise(sinkHelper, out sinkHelper.m_dwCookie);
                sinkHelper.m_OnWaitingDelegate = handler;
                m_aEventSinkHelpers.Add(sinkHelper);
            }
        }

        /// <summary>
        /// This matches only on the waiting delegate, and it returns at once if nothing has been
        /// added since the last release.
        /// </summary>
        public void remove_OnWaiting(IScanTaskEvents2_OnWaitingEventHandler handler) {
            lock (this) {
                if (null == m_aEventSinkHelpers)
                    return;
                int count = m_aEventSinkHelpers.Count;
                for (int index = 0; index < count; index++) {
                    IScanTaskEvents2_SinkHelper sinkHelper = (IScanTaskEvents2_SinkHelper)m_aEventSinkHelpers[index];
                    if (( null != sinkHelper.m_OnWaitingDelegate) && (sinkHelper.m_OnWaitingDelegate.Equals(handler))) {
                        m_aEventSinkHelpers.RemoveAt(index);
                        m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                        if (1 == count) {
                            System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                            m_ConnectionPoint = null;
                            m_aEventSinkHelpers = null;
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// The cast requires the container to be a connection point container, and it fails at
        /// construction rather than at the first add.
        /// </summary>
        public IScanTaskEvents2_EventProvider(object container) {
            m_wkConnectionPointContainer = new WeakReference((System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)container, false);
        }

        /// <summary>
        /// The Finalize call is followed by a suppression of the garbage collector's own
        /// finalization for this object.
        /// </summary>
        public void Dispose() {
            Finalize();
            GC.SuppressFinalize(this);
        }
    }

    /// <summary>
    /// An IUnknown-based ComImport interface: calls go through the vtable in declaration order, so
    /// members must not be reordered. A failing HRESULT surfaces as an exception, and each declared
    /// return value maps to the native out parameter.
    /// </summary>
    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FOleAutomation)]
    [Guid("3EE8417D-6A75-4054-853E-6065569ADBDD")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IAlternatingScanAcquisition2 {
        /// <summary>
        /// The collection comes back as an interface pointer wrapped in a runtime callable wrapper.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IMutableObjectCollection GetScans();

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        int GetActiveScanIndex();

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        void SkipAlternation();
    }

    [ComImport]
    [Guid("39534986-9E6A-490C-88A7-B74DB4AB8C5C")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [TypeLibType(TypeLibTypeFlags.FOleAutomation)]
    public interface IDetectorSelection {
        /// <summary>
        /// The property getter takes the first vtable slot because it is declared first, and the
        /// interface is bound through the vtable, not through its DispId.
        /// </summary>
        [DispId(1610678272)]
        IScanningDetectorContextCollection ScanningDetectorContexts { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        /// <summary>
        /// With COM interop's default marshaling, the bool return is read as a VARIANT_BOOL from
        /// the native side.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        bool IsSelectable([In, MarshalAs(UnmanagedType.Interface)] IScanningDetectorContext pIContext);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        bool IsSelected([In, MarshalAs(UnmanagedType.Interface)] IScanningDetectorContext pIContext);
    }

    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    [TypeLibType(TypeLibTypeFlags.FOleAutomation)]
    [Guid("E9AB80BF-9508-40A6-BDE4-27FC6CAF67EE")]
    public interface IRasterSizeCollection {
        /// <summary>
        /// The custom marshaler wraps the native IEnumVARIANT in an IEnumerator, which lets the
        /// collection be enumerated with foreach.
        /// </summary>
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalTypeRef=typeof(EnumeratorToEnumVariantMarshaler))]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        IEnumerator GetEnumerator();

        /// <summary>
        /// DispId 0 marks this as the default member, and each call to the getter crosses into the
        /// COM object.
        /// </summary>
        [DispId(0)]
        Size2DInt this[int index] { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        [DispId(1)]
        int Count { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
    }

    /// <summary>
    /// The member order here fixes the vtable layout, so new members can only be appended at the
    /// end.
    /// </summary>
    [ComImport]
    [TypeLibType(TypeLibTypeFlags.FOleAutomation)]
    [Guid("6FC71C28-0730-4D92-B675-F491E26F48DD")]
    [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IScan {
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        bool IsAvailable();

        /// <summary>
        /// This takes an interface pointer that is passed into the COM call as is.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void SetIdleScanPattern([In, MarshalAs(UnmanagedType.Interface)] IPattern pIPattern);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        IPattern GetIdleScanPattern();

        /// <summary>
        /// Returns the area computed for the given pattern. Whether that pattern needs to be the
        /// current idle pattern depends on the COM object, not on this declaration.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        RectangleFloat GetBoundingBox([In, MarshalAs(UnmanagedType.Interface)] IPattern pIPattern);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        TransformationMatrix2D GetScanRange();

        /// <summary>
        /// The frame time is returned as a double for the pattern passed in.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        double GetFrameTime([In, MarshalAs(UnmanagedType.Interface)] IPattern pIPattern);

        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.Interface)]
        ScanTask CreateTask();
    }
}
