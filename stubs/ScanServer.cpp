// Stand-in for the scan acquisition COM server, which no machine here has. It is built as
// libole32.so, so that Mono's CoCreateInstance call for ScanClass and ScanTaskClass reaches it.
// Each interface below lays out its vtable as the C# declaration does: IUnknown first, then the
// members in declaration order, each returning an HRESULT with its result in a last pointer
// unless the C# side declares it PreserveSig.
#include <cstdint>
#include <cstdio>
#include <cstdlib>
#include <cstring>
#include <map>
#include <vector>

typedef int32_t HRESULT;
typedef int32_t BOOL;

struct GUID {
    uint32_t data1;
    uint16_t data2, data3;
    uint8_t data4[8];
    bool operator==(const GUID& other) const { return memcmp(this, &other, sizeof other) == 0; }
};

static GUID Iid(const char* text) {
    GUID g;
    unsigned int b[8];
    sscanf(text, "%8x-%4hx-%4hx-%2x%2x-%2x%2x%2x%2x%2x%2x", &g.data1, &g.data2, &g.data3,
           &b[0], &b[1], &b[2], &b[3], &b[4], &b[5], &b[6], &b[7]);
    for (int i = 0; i < 8; i++)
        g.data4[i] = (uint8_t)b[i];
    return g;
}

static const HRESULT S_OK = 0;
static const HRESULT E_NOTIMPL = (HRESULT)0x80004001;
static const HRESULT E_NOINTERFACE = (HRESULT)0x80004002;
static const HRESULT E_POINTER = (HRESULT)0x80004003;
static const HRESULT E_ABORT = (HRESULT)0x80004004;
static const HRESULT E_UNEXPECTED = (HRESULT)0x8000FFFF;
static const HRESULT E_INVALIDARG = (HRESULT)0x80070057;
static const HRESULT CONNECT_E_NOCONNECTION = (HRESULT)0x80040200;
static const HRESULT CONNECT_E_CANNOTCONNECT = (HRESULT)0x80040202;
static const HRESULT REGDB_E_CLASSNOTREG = (HRESULT)0x80040154;

static const GUID IID_IUnknown = Iid("00000000-0000-0000-C000-000000000046");
static const GUID IID_IConnectionPointContainer = Iid("B196B284-BAB4-101A-B69C-00AA00341D07");
static const GUID IID_IConnectionPoint = Iid("B196B286-BAB4-101A-B69C-00AA00341D07");
static const GUID CLSID_ScanClass = Iid("EA896169-E3B5-4E59-8808-1B9F726BE0E7");
static const GUID CLSID_ScanTaskClass = Iid("595DDA0C-14A6-4BCA-B794-FBCB8019ACD5");
static const GUID IID_IScan = Iid("6FC71C28-0730-4D92-B675-F491E26F48DD");
static const GUID IID_IScanSynchronizable = Iid("0FE8EA6E-BA95-47E9-BAEB-C7A4E061F226");
static const GUID IID_IScanFactory = Iid("B6AF75DA-8024-4CA7-93C7-05CB95BC90BD");
static const GUID IID_IRasterSizeCollection = Iid("E9AB80BF-9508-40A6-BDE4-27FC6CAF67EE");
static const GUID IID_IScanEvents = Iid("664B3C4F-BA5F-4D12-8119-2BDD960EBEAB");
static const GUID IID_IScanTask = Iid("96129243-2691-4001-B9EF-CB1B1F5459DD");
static const GUID IID_IAlternatingScanAcquisition2 = Iid("3EE8417D-6A75-4054-853E-6065569ADBDD");
static const GUID IID_IScanParameters = Iid("E6B7F420-4CBF-4885-AC9E-BECC13D6C46D");
static const GUID IID_IDetectorSelection = Iid("39534986-9E6A-490C-88A7-B74DB4AB8C5C");
static const GUID IID_IScanningDetectorContextCollection = Iid("5BC8AA80-F6E0-4174-BBC6-78AA6ACDDE8E");
static const GUID IID_IScanningDetectorContext = Iid("C6071B28-9BDC-443E-8486-F1EEFC186F4F");
static const GUID IID_IScanTaskEvents = Iid("759FDAF3-6A07-4097-A092-FA056F708EAA");
static const GUID IID_IScanTaskEvents2 = Iid("FA4A0015-16F9-461B-A3B6-F9E1097E5BD8");
// The interfaces of stubs/Stubs.cs that come back as value objects.
static const GUID IID_Detector2 = Iid("89D0826D-FF2E-452B-BB86-81E994C4B0D3");
static const GUID IID_TransformationMatrix2D = Iid("245DFC8F-4AD0-4CA3-A27B-EA377A1659E6");
static const GUID IID_RectangleFloat = Iid("D1A051A1-714A-4985-B1D4-6461E1E4DF42");
static const GUID IID_Size2DInt = Iid("A3B60E6D-0EAF-4A25-A8C5-2F7AA9248D58");
static const GUID IID_IMutableObjectCollection = Iid("33A38142-1652-4C99-A9BF-2F81423041A7");
static const GUID IID_IPipelineSource = Iid("B985612A-80C8-4D83-8B30-ADCCE893899A");

static const double kFrameTime = 0.04;   // seconds, for any pattern
static const int kRasterSizes = 3;
static const int kAlternatingScans = 2;  // the scans a task alternates between
enum ScanState { Idle, Running, Waiting, Stopping };

struct IUnknown {
    virtual HRESULT QueryInterface(const GUID& iid, void** out) = 0;
    virtual uint32_t AddRef() = 0;
    virtual uint32_t Release() = 0;
};

struct IConnectionPoint : IUnknown {
    virtual HRESULT GetConnectionInterface(GUID* iid) = 0;
    virtual HRESULT GetConnectionPointContainer(IUnknown** out) = 0;
    virtual HRESULT Advise(IUnknown* sink, uint32_t* cookie) = 0;
    virtual HRESULT Unadvise(uint32_t cookie) = 0;
    virtual HRESULT EnumConnections(IUnknown** out) = 0;
};

struct IConnectionPointContainer : IUnknown {
    virtual HRESULT EnumConnectionPoints(IUnknown** out) = 0;
    virtual HRESULT FindConnectionPoint(const GUID& iid, IConnectionPoint** out) = 0;
};

struct IScanEvents : IUnknown {
    virtual void OnIsAvailableChanged(BOOL available) = 0;
    virtual void OnIdleScanPatternChanged(IUnknown* pattern) = 0;
};

struct IScanTaskEvents : IUnknown {
    virtual void OnStateChanged(int32_t state) = 0;
    virtual void OnError() = 0;
    virtual HRESULT OnScanStateChanged(int32_t state) = 0;
};

struct IScanTaskEvents2 : IUnknown {
    virtual void OnStopped() = 0;
    virtual void OnFailed(HRESULT hr, const char16_t* description) = 0;
    virtual void OnWaiting() = 0;
};

struct IScan : IUnknown {
    virtual HRESULT IsAvailable(BOOL* out) = 0;
    virtual HRESULT SetIdleScanPattern(IUnknown* pattern) = 0;
    virtual HRESULT GetIdleScanPattern(IUnknown** out) = 0;
    virtual HRESULT GetBoundingBox(IUnknown* pattern, IUnknown** out) = 0;
    virtual HRESULT GetScanRange(IUnknown** out) = 0;
    virtual HRESULT GetFrameTime(IUnknown* pattern, double* out) = 0;
    virtual HRESULT CreateTask(IUnknown** out) = 0;
};

struct IScanSynchronizable : IUnknown {
    virtual HRESULT CreateScanningContext(IUnknown** out) = 0;
};

struct IScanFactory : IUnknown {
    virtual HRESULT CreateScan(IUnknown** out) = 0;
};

struct IRasterSizeCollection : IUnknown {
    virtual HRESULT GetEnumerator(IUnknown** out) = 0;
    virtual HRESULT get_Item(int32_t index, IUnknown** out) = 0;
    virtual HRESULT get_Count(int32_t* out) = 0;
};

struct IScanningDetectorContext : IUnknown {
    virtual HRESULT get_Detector(IUnknown** out) = 0;
    virtual HRESULT get_Output(IUnknown** out) = 0;
};

struct IScanningDetectorContextCollection : IUnknown {
    virtual HRESULT GetEnumerator(IUnknown** out) = 0;
    virtual HRESULT get_Item(int32_t index, IUnknown** out) = 0;
    virtual HRESULT get_Count(int32_t* out) = 0;
    virtual HRESULT Clear() = 0;
    virtual HRESULT Add(IUnknown* context) = 0;
    virtual HRESULT Remove(IUnknown* context) = 0;
};

struct IScanTask : IUnknown {
    virtual HRESULT IsStartable(BOOL* out) = 0;
    virtual HRESULT Start() = 0;
    virtual HRESULT Stop() = 0;
    virtual HRESULT Abort() = 0;
    virtual HRESULT Wait() = 0;
    virtual HRESULT Synchronize() = 0;
    virtual HRESULT Continue() = 0;
    virtual HRESULT SetScanPattern(IUnknown* pattern) = 0;
    virtual HRESULT GetScanPattern(IUnknown** out) = 0;
    virtual HRESULT IsSelectable(IUnknown* context, BOOL* out) = 0;
    virtual HRESULT IsSelected(IUnknown* context, BOOL* out) = 0;
    virtual HRESULT GetCurrentPosition(IUnknown** out) = 0;
    virtual HRESULT SetCurrentPosition(IUnknown* position) = 0;
    virtual HRESULT GetEndPosition(IUnknown** out) = 0;
    virtual HRESULT SetEndPosition(IUnknown* position) = 0;
    virtual HRESULT GetScanTransformation(IUnknown** out) = 0;
    virtual HRESULT SetScanTransformation(IUnknown* transformation) = 0;
};

struct IAlternatingScanAcquisition2 : IUnknown {
    virtual HRESULT GetScans(IUnknown** out) = 0;
    virtual HRESULT GetActiveScanIndex(int32_t* out) = 0;
    virtual HRESULT SkipAlternation() = 0;
};

struct IScanParameters : IUnknown {
    virtual HRESULT GetScanPattern(IUnknown** out) = 0;
    virtual HRESULT SetScanPattern(IUnknown* pattern) = 0;
    virtual HRESULT GetCurrentPosition(IUnknown** out) = 0;
    virtual HRESULT SetCurrentPosition(IUnknown* position) = 0;
    virtual HRESULT GetEndPosition(IUnknown** out) = 0;
    virtual HRESULT SetEndPosition(IUnknown* position) = 0;
};

struct IDetectorSelection : IUnknown {
    virtual HRESULT get_ScanningDetectorContexts(IUnknown** out) = 0;
    virtual HRESULT IsSelectable(IUnknown* context, BOOL* out) = 0;
    virtual HRESULT IsSelected(IUnknown* context, BOOL* out) = 0;
};

// Reference counting for an object of one or more interfaces; each class answers QueryInterface.
template <class... Interfaces> struct Object : Interfaces... {
    uint32_t refs = 1;
    uint32_t AddRef() override { return ++refs; }
    uint32_t Release() override {
        uint32_t left = --refs;
        if (left == 0)
            delete this;
        return left;
    }
    virtual ~Object() {}
};

static HRESULT Give(IUnknown* object, void** out) {
    if (object)
        object->AddRef();
    *out = object;
    return S_OK;
}

// Makes slot hold value, or none, with one reference of its own. Destructors release only the
// stand-in's own objects, never what a caller handed in (patterns, positions, sinks, contexts):
// under Mono they run from a finalizer, and at shutdown the managed object behind such a pointer
// may be finalized already.
static void Keep(IUnknown*& slot, IUnknown* value) {
    if (value)
        value->AddRef();
    if (slot)
        slot->Release();
    slot = value;
}

// An object of one stub interface, which has no members: it answers for IUnknown and that IID.
struct Value : Object<IUnknown> {
    GUID iid;
    explicit Value(const GUID& iid) : iid(iid) {}
    HRESULT QueryInterface(const GUID& wanted, void** out) override {
        if (wanted == IID_IUnknown || wanted == iid)
            return Give(this, out);
        *out = nullptr;
        return E_NOINTERFACE;
    }
};

struct ConnectionPoint : Object<IConnectionPoint> {
    GUID iid;
    std::map<uint32_t, IUnknown*> sinks;
    uint32_t lastCookie = 0;

    explicit ConnectionPoint(const GUID& iid) : iid(iid) {}
    HRESULT QueryInterface(const GUID& wanted, void** out) override {
        if (wanted == IID_IUnknown || wanted == IID_IConnectionPoint)
            return Give(this, out);
        *out = nullptr;
        return E_NOINTERFACE;
    }
    HRESULT GetConnectionInterface(GUID* out) override { *out = iid; return S_OK; }
    HRESULT GetConnectionPointContainer(IUnknown**) override { return E_NOTIMPL; }
    HRESULT EnumConnections(IUnknown**) override { return E_NOTIMPL; }
    HRESULT Advise(IUnknown* sink, uint32_t* cookie) override {
        void* events = nullptr;
        if (!sink || sink->QueryInterface(iid, &events) != S_OK)
            return CONNECT_E_CANNOTCONNECT;
        sinks[++lastCookie] = (IUnknown*)events;
        *cookie = lastCookie;
        return S_OK;
    }
    HRESULT Unadvise(uint32_t cookie) override {
        auto found = sinks.find(cookie);
        if (found == sinks.end())
            return CONNECT_E_NOCONNECTION;
        found->second->Release();
        sinks.erase(found);
        return S_OK;
    }
    // Calls notify on every sink advised now; a sink may unadvise during the call.
    template <class Events, class Notify> void Send(Notify notify) {
        std::vector<IUnknown*> now;
        for (auto& sink : sinks) {
            sink.second->AddRef();
            now.push_back(sink.second);
        }
        for (IUnknown* sink : now) {
            notify(static_cast<Events*>(sink));
            sink->Release();
        }
    }
};

static HRESULT Find(std::vector<ConnectionPoint*> points, const GUID& iid, IConnectionPoint** out) {
    for (ConnectionPoint* point : points)
        if (point->iid == iid)
            return Give(point, (void**)out);
    *out = nullptr;
    return CONNECT_E_NOCONNECTION;
}

struct Context : Object<IScanningDetectorContext> {
    Value* detector = new Value(IID_Detector2);
    Value* output = new Value(IID_IPipelineSource);

    ~Context() {
        detector->Release();
        output->Release();
    }
    HRESULT QueryInterface(const GUID& wanted, void** out) override {
        if (wanted == IID_IUnknown || wanted == IID_IScanningDetectorContext)
            return Give(this, out);
        *out = nullptr;
        return E_NOINTERFACE;
    }
    HRESULT get_Detector(IUnknown** out) override { return Give(detector, (void**)out); }
    HRESULT get_Output(IUnknown** out) override { return Give(output, (void**)out); }
};

struct Selection : Object<IScanningDetectorContextCollection> {
    std::vector<IUnknown*> contexts;

    HRESULT QueryInterface(const GUID& wanted, void** out) override {
        if (wanted == IID_IUnknown || wanted == IID_IScanningDetectorContextCollection)
            return Give(this, out);
        *out = nullptr;
        return E_NOINTERFACE;
    }
    HRESULT GetEnumerator(IUnknown**) override { return E_NOTIMPL; }
    HRESULT get_Item(int32_t index, IUnknown** out) override {
        if (index < 0 || index >= (int32_t)contexts.size())
            return E_INVALIDARG;
        return Give(contexts[index], (void**)out);
    }
    HRESULT get_Count(int32_t* out) override { *out = (int32_t)contexts.size(); return S_OK; }
    HRESULT Clear() override {
        for (IUnknown* context : contexts)
            context->Release();
        contexts.clear();
        return S_OK;
    }
    HRESULT Add(IUnknown* context) override {
        context->AddRef();
        contexts.push_back(context);
        return S_OK;
    }
    HRESULT Remove(IUnknown* context) override {
        for (size_t i = 0; i < contexts.size(); i++)
            if (contexts[i] == context) {
                contexts.erase(contexts.begin() + i);
                context->Release();
                break;
            }
        return S_OK;
    }
    bool Holds(IUnknown* context) {
        for (IUnknown* held : contexts)
            if (held == context)
                return true;
        return false;
    }
};

struct Scan : Object<IScan, IConnectionPointContainer, IScanSynchronizable, IScanFactory, IRasterSizeCollection> {
    ConnectionPoint* events = new ConnectionPoint(IID_IScanEvents);
    IUnknown* idlePattern = nullptr;
    Value* range = new Value(IID_TransformationMatrix2D);
    std::vector<Value*> rasterSizes;
    int runningTasks = 0;

    Scan() {
        for (int i = 0; i < kRasterSizes; i++)
            rasterSizes.push_back(new Value(IID_Size2DInt));
    }
    ~Scan() {
        events->Release();
        range->Release();
        for (Value* size : rasterSizes)
            size->Release();
    }
    HRESULT QueryInterface(const GUID& wanted, void** out) override {
        if (wanted == IID_IUnknown || wanted == IID_IScan)
            return Give(static_cast<IScan*>(this), out);
        if (wanted == IID_IConnectionPointContainer)
            return Give(static_cast<IConnectionPointContainer*>(this), out);
        if (wanted == IID_IScanSynchronizable)
            return Give(static_cast<IScanSynchronizable*>(this), out);
        if (wanted == IID_IScanFactory)
            return Give(static_cast<IScanFactory*>(this), out);
        if (wanted == IID_IRasterSizeCollection)
            return Give(static_cast<IRasterSizeCollection*>(this), out);
        *out = nullptr;
        return E_NOINTERFACE;
    }
    HRESULT EnumConnectionPoints(IUnknown**) override { return E_NOTIMPL; }
    HRESULT FindConnectionPoint(const GUID& iid, IConnectionPoint** out) override { return Find({events}, iid, out); }

    HRESULT IsAvailable(BOOL* out) override { *out = runningTasks == 0; return S_OK; }
    // A task of this scan calls this with +1 when it leaves idle and -1 when it comes back.
    void TaskRuns(int change) {
        bool was = runningTasks == 0;
        runningTasks += change;
        BOOL now = runningTasks == 0;
        if (was != (bool)now)
            events->Send<IScanEvents>([&](IScanEvents* sink) { sink->OnIsAvailableChanged(now); });
    }
    HRESULT SetIdleScanPattern(IUnknown* pattern) override {
        Keep(idlePattern, pattern);
        events->Send<IScanEvents>([&](IScanEvents* sink) { sink->OnIdleScanPatternChanged(pattern); });
        return S_OK;
    }
    HRESULT GetIdleScanPattern(IUnknown** out) override { return Give(idlePattern, (void**)out); }
    HRESULT GetBoundingBox(IUnknown* pattern, IUnknown** out) override {
        if (!pattern)
            return E_POINTER;
        *out = new Value(IID_RectangleFloat);
        return S_OK;
    }
    HRESULT GetScanRange(IUnknown** out) override { return Give(range, (void**)out); }
    HRESULT GetFrameTime(IUnknown* pattern, double* out) override {
        if (!pattern)
            return E_POINTER;
        *out = kFrameTime;
        return S_OK;
    }
    HRESULT CreateTask(IUnknown** out) override;
    HRESULT CreateScanningContext(IUnknown** out) override {
        *out = new Context;
        return S_OK;
    }
    HRESULT CreateScan(IUnknown** out) override {
        *out = static_cast<IScan*>(new Scan);
        return S_OK;
    }
    HRESULT GetEnumerator(IUnknown**) override { return E_NOTIMPL; }
    HRESULT get_Item(int32_t index, IUnknown** out) override {
        if (index < 0 || index >= (int32_t)rasterSizes.size())
            return E_INVALIDARG;
        return Give(rasterSizes[index], (void**)out);
    }
    HRESULT get_Count(int32_t* out) override { *out = (int32_t)rasterSizes.size(); return S_OK; }
};

struct Task : Object<IScanTask, IAlternatingScanAcquisition2, IScanParameters, IDetectorSelection, IConnectionPointContainer> {
    Scan* scan;
    ConnectionPoint* events = new ConnectionPoint(IID_IScanTaskEvents);
    ConnectionPoint* events2 = new ConnectionPoint(IID_IScanTaskEvents2);
    Selection* selection = new Selection;
    Value* scans = new Value(IID_IMutableObjectCollection);
    IUnknown* pattern = nullptr;
    IUnknown* currentPosition = nullptr;
    IUnknown* endPosition = nullptr;
    IUnknown* transformation = nullptr;
    ScanState state = Idle;
    int32_t activeScan = 0;

    explicit Task(Scan* scan) : scan(scan) {
        if (scan)
            scan->AddRef();
    }
    ~Task() {
        if (scan)
            scan->Release();
        events->Release();
        events2->Release();
        selection->Release();
        scans->Release();
    }
    HRESULT QueryInterface(const GUID& wanted, void** out) override {
        if (wanted == IID_IUnknown || wanted == IID_IScanTask)
            return Give(static_cast<IScanTask*>(this), out);
        if (wanted == IID_IAlternatingScanAcquisition2)
            return Give(static_cast<IAlternatingScanAcquisition2*>(this), out);
        if (wanted == IID_IScanParameters)
            return Give(static_cast<IScanParameters*>(this), out);
        if (wanted == IID_IDetectorSelection)
            return Give(static_cast<IDetectorSelection*>(this), out);
        if (wanted == IID_IConnectionPointContainer)
            return Give(static_cast<IConnectionPointContainer*>(this), out);
        *out = nullptr;
        return E_NOINTERFACE;
    }
    HRESULT EnumConnectionPoints(IUnknown**) override { return E_NOTIMPL; }
    HRESULT FindConnectionPoint(const GUID& iid, IConnectionPoint** out) override { return Find({events, events2}, iid, out); }

    void Become(ScanState next) {
        if (scan && (state == Idle) != (next == Idle))
            scan->TaskRuns(next == Idle ? -1 : 1);
        state = next;
        events->Send<IScanTaskEvents>([&](IScanTaskEvents* sink) { sink->OnScanStateChanged(next); });
        events->Send<IScanTaskEvents>([&](IScanTaskEvents* sink) { sink->OnStateChanged(next); });
    }
    // OnFailed takes its description as a BSTR: UTF-16 text after its length in bytes.
    void Failed(HRESULT hr, const char* description) {
        size_t length = strlen(description);
        uint32_t* bstr = (uint32_t*)malloc(sizeof(uint32_t) + 2 * length + 2);
        bstr[0] = (uint32_t)(2 * length);
        char16_t* text = (char16_t*)(bstr + 1);
        for (size_t i = 0; i <= length; i++)
            text[i] = (char16_t)description[i];
        events2->Send<IScanTaskEvents2>([&](IScanTaskEvents2* sink) { sink->OnFailed(hr, text); });
        free(bstr);
    }

    HRESULT IsStartable(BOOL* out) override { *out = pattern && state == Idle; return S_OK; }
    HRESULT Start() override {
        if (!pattern || state != Idle) {
            events->Send<IScanTaskEvents>([](IScanTaskEvents* sink) { sink->OnError(); });
            Failed(E_UNEXPECTED, "The task is not startable: it needs a scan pattern and must be idle.");
            return E_UNEXPECTED;
        }
        Become(Running);
        return S_OK;
    }
    HRESULT Wait() override {
        if (state == Running) {
            Become(Waiting);
            events2->Send<IScanTaskEvents2>([](IScanTaskEvents2* sink) { sink->OnWaiting(); });
        }
        return S_OK;
    }
    HRESULT Continue() override {
        if (state == Waiting)
            Become(Running);
        return S_OK;
    }
    HRESULT Synchronize() override { return S_OK; }
    HRESULT Stop() override {
        if (state != Idle) {
            Become(Stopping);
            Become(Idle);
            events2->Send<IScanTaskEvents2>([](IScanTaskEvents2* sink) { sink->OnStopped(); });
        }
        return S_OK;
    }
    HRESULT Abort() override {
        if (state != Idle)
            Become(Idle);
        Failed(E_ABORT, "The task was aborted.");
        return S_OK;
    }

    HRESULT SetScanPattern(IUnknown* value) override { Keep(pattern, value); return S_OK; }
    HRESULT GetScanPattern(IUnknown** out) override { return Give(pattern, (void**)out); }
    HRESULT SetCurrentPosition(IUnknown* value) override { Keep(currentPosition, value); return S_OK; }
    HRESULT GetCurrentPosition(IUnknown** out) override { return Give(currentPosition, (void**)out); }
    HRESULT SetEndPosition(IUnknown* value) override { Keep(endPosition, value); return S_OK; }
    HRESULT GetEndPosition(IUnknown** out) override { return Give(endPosition, (void**)out); }
    HRESULT SetScanTransformation(IUnknown* value) override { Keep(transformation, value); return S_OK; }
    HRESULT GetScanTransformation(IUnknown** out) override { return Give(transformation, (void**)out); }

    HRESULT get_ScanningDetectorContexts(IUnknown** out) override { return Give(selection, (void**)out); }
    HRESULT IsSelectable(IUnknown* context, BOOL* out) override {
        if (!context)
            return E_POINTER;
        *out = 1;
        return S_OK;
    }
    HRESULT IsSelected(IUnknown* context, BOOL* out) override { *out = selection->Holds(context); return S_OK; }

    HRESULT GetScans(IUnknown** out) override { return Give(scans, (void**)out); }
    HRESULT GetActiveScanIndex(int32_t* out) override { *out = activeScan; return S_OK; }
    HRESULT SkipAlternation() override {
        activeScan = (activeScan + 1) % kAlternatingScans;
        return S_OK;
    }
};

HRESULT Scan::CreateTask(IUnknown** out) {
    *out = static_cast<IScanTask*>(new Task(this));
    return S_OK;
}

extern "C" HRESULT CoCreateInstance(const GUID& clsid, IUnknown*, uint32_t, const GUID& iid, void** out) {
    IUnknown* made;
    if (clsid == CLSID_ScanClass)
        made = static_cast<IScan*>(new Scan);
    else if (clsid == CLSID_ScanTaskClass)
        made = static_cast<IScanTask*>(new Task(nullptr));
    else {
        *out = nullptr;
        return REGDB_E_CLASSNOTREG;
    }
    HRESULT hr = made->QueryInterface(iid, out);
    made->Release();
    return hr;
}
