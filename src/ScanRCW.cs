/*
 * Declares the managed COM wrappers for a native scan engine. They create scan objects, create
 * scan tasks from them, set each task's pattern, positions and transformation, and drive the task
 * with Start, Stop, Abort, Wait, Synchronize and Continue. None of these members has a managed
 * body: the runtime forwards every call through the interface vtables declared here, so GUIDs,
 * member order and marshaling attributes must keep matching the native type library. Notifications
 * run the other way. The native objects call the sink interfaces, and the *_Event interfaces and
 * their delegates turn those calls into ordinary .NET events.
 */
namespace IomAcquisitionScanRCW
{
    using System;
    using System.Collections;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    using System.Security;
    using System.Security.Permissions;
    using Fei.Common.gen;
    using Fei.Imaging.gen.Pipeline;
    using Fei.Imaging.gen.Scanning;
    using IomAcquisitionCoreRCW;

    /// <summary>
    /// The Guid is the class ID the runtime passes to CoCreateInstance when this class, or the
    /// ScanTask interface through its CoClass attribute, is created with new. The
    /// ComSourceInterfaces string lists two sink interfaces by full managed name, separated by \0
    /// and ending in \0\0; dropping either name removes the events that interface raises.
    /// ClassInterfaceType.None means no class interface is generated, so calls go only through the
    /// listed interfaces.
    /// </summary>
    [ComImport, ClassInterface(ClassInterfaceType.None), ComSourceInterfaces("IomAcquisitionScanRCW.IScanTaskEvents\0IomAcquisitionScanRCW.IScanTaskEvents2\0\0"), Guid("595DDA0C-14A6-4BCA-B794-FBCB8019ACD5"), TypeLibType(TypeLibTypeFlags.FCanCreate)]
    public class ScanTaskClass : IScanTask, ScanTask, IScanTaskEvents_Event, IAlternatingScanAcquisition2, IScanTaskEvents2_Event
    {
        /// <summary>
        /// Every extern member here has InternalCall with Runtime code type and no IL body. The
        /// runtime routes each call to the COM object through the implemented interface that
        /// declares a matching member. For members without PreserveSig, a failing HRESULT is
        /// rethrown as a managed exception.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void Abort();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void Continue();
        /// <summary>
        /// The returned interface pointer is wrapped in a runtime callable wrapper, and a null
        /// pointer comes back as null.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern Fei.Imaging.gen.Scanning.ScanPosition GetCurrentPosition();
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern Fei.Imaging.gen.Scanning.ScanPosition GetEndPosition();
        /// <summary>
        /// IScanTask does not declare GetActiveScanIndex, GetScans or SkipAlternation. Their vtable
        /// slots are therefore fixed by ITask or IAlternatingScanAcquisition2, the other interfaces
        /// this class implements.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern int GetActiveScanIndex();
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern IMutableObjectCollection GetScans();
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern Fei.Imaging.gen.Scanning.IPattern GetScanPattern();
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern TransformationMatrix2D GetScanTransformation();
        /// <summary>
        /// The detector context is passed [In] as an interface pointer, so only the reference
        /// crosses to native code and no state comes back through it.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern bool IsSelectable([In, MarshalAs(UnmanagedType.Interface)] IScanningDetectorContext pIContext);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern bool IsSelected([In, MarshalAs(UnmanagedType.Interface)] IScanningDetectorContext pIContext);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern bool IsStartable();
        /// <summary>
        /// SetCurrentPosition and SetEndPosition take the same ScanPosition type that
        /// GetCurrentPosition and GetEndPosition return, so a position read from one task can be
        /// passed back unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void SetCurrentPosition([In, MarshalAs(UnmanagedType.Interface)] Fei.Imaging.gen.Scanning.ScanPosition pIScanPosition);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void SetEndPosition([In, MarshalAs(UnmanagedType.Interface)] Fei.Imaging.gen.Scanning.ScanPosition pIScanPosition);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void SetScanPattern([In, MarshalAs(UnmanagedType.Interface)] Fei.Imaging.gen.Scanning.IPattern pIPattern);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void SetScanTransformation([In, MarshalAs(UnmanagedType.Interface)] TransformationMatrix2D pITransformation);
        /// <summary>
        /// Declared on IAlternatingScanAcquisition2 rather than IScanTask, so callers holding only
        /// an IScanTask reference must cast to reach it. The cast performs a QueryInterface on the
        /// native object.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void SkipAlternation();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void Start();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void Stop();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void Synchronize();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void Wait();
        /// <summary>
        /// Adding or removing a handler on these extern events goes through the event provider
        /// named on IScanTaskEvents_Event. That provider connects a sink to the native object's
        /// connection point for IScanTaskEvents. OnStateChanged, OnError and OnScanStateChanged
        /// come from that interface.
        /// </summary>
        [method: MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern event IScanTaskEvents_OnStateChangedEventHandler OnStateChanged;
        [method: MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern event IScanTaskEvents_OnErrorEventHandler OnError;
        [method: MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern event IScanTaskEvents_OnScanStateChangedEventHandler OnScanStateChanged;
        /// <summary>
        /// OnStopped, OnFailed and OnWaiting are routed the same way, but through
        /// IScanTaskEvents2_Event and its provider, and so through a separate connection point.
        /// </summary>
        [method: MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern event IScanTaskEvents2_OnStoppedEventHandler OnStopped;
        [method: MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern event IScanTaskEvents2_OnFailedEventHandler OnFailed;
        [method: MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern event IScanTaskEvents2_OnWaitingEventHandler OnWaiting;
    }

    /// <summary>
    /// The CoClass attribute lets `new ScanTask()` create a ScanTaskClass. This interface carries
    /// the same GUID as IScanTask, so a cast to either name queries one and the same interface ID.
    /// </summary>
    [ComImport, Guid("96129243-2691-4001-B9EF-CB1B1F5459DD"), CoClass(typeof(ScanTaskClass))]
    public interface ScanTask : IScanTask, IScanTaskEvents_Event
    {
    }

    /// <summary>
    /// Values are implicit, so Idle = 0, Running = 1, Waiting = 2 and Stopping = 3. They must keep
    /// matching the native numbering that OnScanStateChanged delivers, and reordering the names
    /// would change every value after the moved one.
    /// </summary>
    public enum ScanState
    {
        ScanState_Idle,
        ScanState_Running,
        ScanState_Waiting,
        ScanState_Stopping
    }

    /// <summary>
    /// The native task calls this sink interface, and the sink created by
    /// IScanTaskEvents2_EventProvider implements it. Because the interface is IUnknown-based,
    /// declaration order fixes the vtable slots: swapping OnStopped and OnWaiting would run the
    /// wrong handler.
    /// </summary>
    [ComImport, TypeLibType(TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FOleAutomation), Guid("FA4A0015-16F9-461B-A3B6-F9E1097E5BD8"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IScanTaskEvents2 : ITaskEvents2
    {
        /// <summary>
        /// With PreserveSig on a void method, the native slot is treated as returning nothing, so
        /// no HRESULT is produced or checked for this call.
        /// </summary>
        [PreserveSig, MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void OnStopped();
        /// <summary>
        /// hr is the native failure code, passed as a plain int. description arrives as a BSTR and
        /// is converted to a managed string before handlers run.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), PreserveSig]
        void OnFailed(int hr, [MarshalAs(UnmanagedType.BStr)] string description);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), PreserveSig]
        void OnWaiting();
    }

    /// <summary>
    /// ComEventInterface pairs the sink interface IScanTaskEvents2 with the provider type that
    /// performs the connection-point subscription whenever a handler is added or removed.
    /// ComVisible(false) keeps this managed-only interface out of COM exposure.
    /// </summary>
    [ComEventInterface(typeof(IScanTaskEvents2), typeof(IScanTaskEvents2_EventProvider)), ComVisible(false)]
    public interface IScanTaskEvents2_Event
    {
        event IScanTaskEvents2_OnStoppedEventHandler OnStopped;
        event IScanTaskEvents2_OnFailedEventHandler OnFailed;
        event IScanTaskEvents2_OnWaitingEventHandler OnWaiting;
    }

    /// <summary>
    /// Each delegate's signature mirrors one sink method, so a handler receives exactly the
    /// arguments the native object sent. For example, OnFailed handlers get the HRESULT and the
    /// converted description string.
    /// </summary>
    [ComVisible(false)]
    public delegate void IScanTaskEvents2_OnFailedEventHandler(int hr, [MarshalAs(UnmanagedType.BStr)] string description);

    [ComVisible(false)]
    public delegate void IScanTaskEvents2_OnStoppedEventHandler();

    [ComVisible(false)]
    public delegate void IScanTaskEvents2_OnWaitingEventHandler();

    /// <summary>
    /// Takes no arguments, so handlers learn only that an error occurred, not which one.
    /// </summary>
    [ComVisible(false)]
    public delegate void IScanTaskEvents_OnErrorEventHandler();

    /// <summary>
    /// ComAliasName keeps the type-library name of the enum for tooling, and the value arrives as
    /// one of the four ScanState numbers.
    /// </summary>
    [ComVisible(false)]
    public delegate void IScanTaskEvents_OnScanStateChangedEventHandler([ComAliasName("IomAcquisitionScanRCW.ScanState")] ScanState ScanState);

    /// <summary>
    /// The alias records the type-library name IomAcquisitionCoreLib.TaskState, while the managed
    /// type is TaskState from the imported core namespace.
    /// </summary>
    [ComVisible(false)]
    public delegate void IScanTaskEvents_OnStateChangedEventHandler([ComAliasName("IomAcquisitionCoreLib.TaskState")] TaskState argTaskState);

    /// <summary>
    /// CreateScan returns a raw IUnknown as object. Callers cast the result to the interface they
    /// need; the cast performs a QueryInterface and throws InvalidCastException if the native
    /// object does not support that interface.
    /// </summary>
    [ComImport, Guid("B6AF75DA-8024-4CA7-93C7-05CB95BC90BD"), TypeLibType(TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FOleAutomation), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IScanFactory
    {
        [return: MarshalAs(UnmanagedType.IUnknown)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        object CreateScan();
    }

    /// <summary>
    /// Both properties are getter-only, so a context's detector and pipeline output are fixed from
    /// the managed side. The DispId values serve late-bound callers only.
    /// </summary>
    [ComImport, Guid("C6071B28-9BDC-443E-8486-F1EEFC186F4F"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), TypeLibType(TypeLibTypeFlags.FOleAutomation)]
    public interface IScanningDetectorContext : IDetectorContext
    {
        [DispId(0x60010000)]
        Detector2 Detector { [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
        [DispId(0x60010001)]
        Fei.Imaging.gen.Pipeline.IPipelineSource Output { [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
    }

    /// <summary>
    /// Not derived from IEnumerable, but its GetEnumerator method still lets C# foreach iterate it
    /// through the pattern-based lookup.
    /// </summary>
    [ComImport, Guid("5BC8AA80-F6E0-4174-BBC6-78AA6ACDDE8E"), TypeLibType(TypeLibTypeFlags.FOleAutomation), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IScanningDetectorContextCollection
    {
        /// <summary>
        /// The custom marshaler wraps the native IEnumVARIANT in a managed IEnumerator, so items
        /// are fetched from native code as enumeration proceeds.
        /// </summary>
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        IEnumerator GetEnumerator();
        /// <summary>
        /// DispId(0) makes the indexer the default member for late-bound callers. Count has
        /// DispId(1) and gives the item count for bounded loops over the indexer.
        /// </summary>
        [DispId(0)]
        IScanningDetectorContext this[int index] { [return: MarshalAs(UnmanagedType.Interface)] [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
        [DispId(1)]
        int Count { [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)] get; }
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Clear();
        /// <summary>
        /// Add and Remove pass the context by interface pointer. Remove therefore needs a reference
        /// to the same native object, not an equal-looking copy.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Add([In, MarshalAs(UnmanagedType.Interface)] IScanningDetectorContext pIContext);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Remove([In, MarshalAs(UnmanagedType.Interface)] IScanningDetectorContext pIContext);
    }

    /// <summary>
    /// The Guid is the class ID used when `new Scan()` or `new ScanClass()` runs. Only one sink
    /// interface, IScanEvents, is listed, ending in the \0\0 terminator.
    /// </summary>
    [ComImport, Guid("EA896169-E3B5-4E59-8808-1B9F726BE0E7"), ClassInterface(ClassInterfaceType.None), TypeLibType(TypeLibTypeFlags.FCanCreate), ComSourceInterfaces("IomAcquisitionScanRCW.IScanEvents\0\0")]
    public class ScanClass : IScan, Scan, IScanEvents_Event
    {
        /// <summary>
        /// GetFrameTime and GetBoundingBox take a pattern as an argument rather than reading a
        /// stored one, so any pattern can be measured without changing the scan's state.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern double GetFrameTime([In, MarshalAs(UnmanagedType.Interface)] Fei.Imaging.gen.Scanning.IPattern pIPattern);
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern TransformationMatrix2D GetScanRange();
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern RectangleFloat GetBoundingBox([In, MarshalAs(UnmanagedType.Interface)] Fei.Imaging.gen.Scanning.IPattern pIPattern);
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern Fei.Imaging.gen.Scanning.IPattern GetIdleScanPattern();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern bool IsAvailable();
        /// <summary>
        /// Changing the idle pattern is reported back to subscribers through
        /// OnIdleScanPatternChanged on the IScanEvents sink.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern void SetIdleScanPattern([In, MarshalAs(UnmanagedType.Interface)] Fei.Imaging.gen.Scanning.IPattern pIPattern);
        /// <summary>
        /// The returned ScanTask reference wraps the native task object. Casts from it to
        /// IAlternatingScanAcquisition2 or the event interfaces query that same object.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern ScanTask CreateTask();
        /// <summary>
        /// Handlers added here go through IScanEvents_EventProvider, which connects a sink to the
        /// native scan's IScanEvents connection point.
        /// </summary>
        [method: MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern event IScanEvents_OnIsAvailableChangedEventHandler OnIsAvailableChanged;
        [method: MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        public virtual extern event IScanEvents_OnIdleScanPatternChangedEventHandler OnIdleScanPatternChanged;
    }

    /// <summary>
    /// The CoClass attribute lets `new Scan()` create a ScanClass instance.
    /// </summary>
    [ComImport, Guid("6FC71C28-0730-4D92-B675-F491E26F48DD"), CoClass(typeof(ScanClass))]
    public interface Scan : IScan, IScanEvents_Event
    {
    }

    [ComImport, InterfaceType(ComInterfaceType.InterfaceIsIUnknown), Guid("0FE8EA6E-BA95-47E9-BAEB-C7A4E061F226"), TypeLibType(TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FOleAutomation)]
    public interface IScanSynchronizable
    {
        /// <summary>
        /// The returned context has the IScanningDetectorContext type that IsSelectable, IsSelected
        /// and IScanningDetectorContextCollection.Add accept.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        IScanningDetectorContext CreateScanningContext();
    }

    /// <summary>
    /// Has the same pattern and position accessors as IScanTask under a different interface ID. Its
    /// slot order is Get-then-Set, while IScanTask puts SetScanPattern before GetScanPattern, so
    /// the two interfaces cannot share a vtable.
    /// </summary>
    [ComImport, TypeLibType(TypeLibTypeFlags.FOleAutomation), Guid("E6B7F420-4CBF-4885-AC9E-BECC13D6C46D"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IScanParameters
    {
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        Fei.Imaging.gen.Scanning.IPattern GetScanPattern();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void SetScanPattern([In, MarshalAs(UnmanagedType.Interface)] Fei.Imaging.gen.Scanning.IPattern pIPattern);
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        Fei.Imaging.gen.Scanning.ScanPosition GetCurrentPosition();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void SetCurrentPosition([In, MarshalAs(UnmanagedType.Interface)] Fei.Imaging.gen.Scanning.ScanPosition pIScanPosition);
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        Fei.Imaging.gen.Scanning.ScanPosition GetEndPosition();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void SetEndPosition([In, MarshalAs(UnmanagedType.Interface)] Fei.Imaging.gen.Scanning.ScanPosition pIScanPosition);
    }

    /// <summary>
    /// The native scan calls this sink when availability or the idle pattern changes. Because the
    /// interface is IUnknown-based, method order here fixes the vtable slots.
    /// </summary>
    [ComImport, Guid("664B3C4F-BA5F-4D12-8119-2BDD960EBEAB"), TypeLibType(TypeLibTypeFlags.FOleAutomation), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IScanEvents
    {
        /// <summary>
        /// The bool has no MarshalAs, so COM interop marshals it by default as VARIANT_BOOL.
        /// </summary>
        [PreserveSig, MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void OnIsAvailableChanged([In] bool IsAvailable);
        /// <summary>
        /// The new idle pattern arrives as an interface pointer wrapped for the handler, so
        /// handlers can read it without calling GetIdleScanPattern.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), PreserveSig]
        void OnIdleScanPatternChanged([In, MarshalAs(UnmanagedType.Interface)] Fei.Imaging.gen.Scanning.IPattern pIPattern);
    }

    [ComEventInterface(typeof(IScanEvents), typeof(IScanEvents_EventProvider)), ComVisible(false)]
    public interface IScanEvents_Event
    {
        event IScanEvents_OnIsAvailableChangedEventHandler OnIsAvailableChanged;
        event IScanEvents_OnIdleScanPatternChangedEventHandler OnIdleScanPatternChanged;
    }

    /// <summary>
    /// Declaration order fixes this interface's vtable slots after its IUnknown-based layout.
    /// Inserting or reordering members would send calls to the wrong native method, and ScanTask
    /// depends on the same interface ID.
    /// </summary>
    [ComImport, Guid("96129243-2691-4001-B9EF-CB1B1F5459DD"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown), TypeLibType(TypeLibTypeFlags.FOleAutomation)]
    public interface IScanTask : ITask
    {
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        bool IsStartable();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Start();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Stop();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Abort();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Wait();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Synchronize();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Continue();
        /// <summary>
        /// The pattern is passed as an interface reference, so later changes to that pattern object
        /// are seen by the native side.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void SetScanPattern([In, MarshalAs(UnmanagedType.Interface)] Fei.Imaging.gen.Scanning.IPattern pIPattern);
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        Fei.Imaging.gen.Scanning.IPattern GetScanPattern();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        bool IsSelectable([In, MarshalAs(UnmanagedType.Interface)] IScanningDetectorContext pIContext);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        bool IsSelected([In, MarshalAs(UnmanagedType.Interface)] IScanningDetectorContext pIContext);
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        Fei.Imaging.gen.Scanning.ScanPosition GetCurrentPosition();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void SetCurrentPosition([In, MarshalAs(UnmanagedType.Interface)] Fei.Imaging.gen.Scanning.ScanPosition pIScanPosition);
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        Fei.Imaging.gen.Scanning.ScanPosition GetEndPosition();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void SetEndPosition([In, MarshalAs(UnmanagedType.Interface)] Fei.Imaging.gen.Scanning.ScanPosition pIScanPosition);
        /// <summary>
        /// The transformation is returned as an interface reference to a TransformationMatrix2D,
        /// the same type SetScanTransformation accepts.
        /// </summary>
        [return: MarshalAs(UnmanagedType.Interface)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        TransformationMatrix2D GetScanTransformation();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void SetScanTransformation([In, MarshalAs(UnmanagedType.Interface)] TransformationMatrix2D pITransformation);
    }

    [ComImport, Guid("759FDAF3-6A07-4097-A092-FA056F708EAA"), TypeLibType(TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FOleAutomation), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IScanTaskEvents : ITaskEvents
    {
        /// <summary>
        /// PreserveSig on a void method means the native slot returns nothing.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), PreserveSig]
        void OnStateChanged([ComAliasName("IomAcquisitionCoreLib.TaskState")] TaskState argTaskState);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime), PreserveSig]
        void OnError();
        /// <summary>
        /// Unlike its two neighbors, this method has no PreserveSig, so its native slot returns an
        /// HRESULT that the runtime produces from the managed call.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void OnScanStateChanged([ComAliasName("IomAcquisitionScanRCW.ScanState")] ScanState ScanState);
    }

    /// <summary>
    /// Pairs IScanTaskEvents with IScanTaskEvents_EventProvider. ScanTaskClass and the ScanTask
    /// interface expose these three events through it.
    /// </summary>
    [ComEventInterface(typeof(IScanTaskEvents), typeof(IScanTaskEvents_EventProvider)), ComVisible(false)]
    public interface IScanTaskEvents_Event
    {
        event IScanTaskEvents_OnStateChangedEventHandler OnStateChanged;
        event IScanTaskEvents_OnErrorEventHandler OnError;
        event IScanTaskEvents_OnScanStateChangedEventHandler OnScanStateChanged;
    }

    /// <summary>
    /// Uses the same four names as ScanState, with values set explicitly to 0 through 3. Those
    /// equal ScanState's implicit values, so casting through the underlying int maps each name to
    /// its namesake.
    /// </summary>
    public enum __MIDL___MIDL_itf_IomAcquisitionScan_0001_0068_0001
    {
        ScanState_Idle = 0,
        ScanState_Running = 1,
        ScanState_Waiting = 2,
        ScanState_Stopping = 3
    }

    /// <summary>
    /// The handler receives the new idle pattern as an interface reference.
    /// </summary>
    [ComVisible(false)]
    public delegate void IScanEvents_OnIdleScanPatternChangedEventHandler([In, MarshalAs(UnmanagedType.Interface)] Fei.Imaging.gen.Scanning.IPattern pIPattern);

    /// <summary>
    /// The handler receives the new availability flag directly, so it need not call IsAvailable
    /// again.
    /// </summary>
    [ComVisible(false)]
    public delegate void IScanEvents_OnIsAvailableChangedEventHandler([In] bool IsAvailable);
}
