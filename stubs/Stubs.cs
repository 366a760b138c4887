// Stand-in for the maker's other interop assemblies, whose types the library uses and which no
// machine here has. The library calls none of their members, so each type is a COM import
// interface with no members, and TaskState an enum with none.
namespace IomAcquisitionCoreRCW
{
    using System.Runtime.InteropServices;

    public enum TaskState
    {
    }

    [ComImport, Guid("E56059D5-FE9C-4653-BE8E-B04DBF0BDFDF"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ITask
    {
    }

    [ComImport, Guid("7292416D-65A0-4647-97B3-68D6C9982DD7"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ITaskEvents
    {
    }

    [ComImport, Guid("86ED9384-F706-499D-9B7B-5BEE7BF501DB"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ITaskEvents2
    {
    }

    [ComImport, Guid("900429D2-0B05-4D6B-8267-24163868F585"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IDetectorContext
    {
    }

    [ComImport, Guid("89D0826D-FF2E-452B-BB86-81E994C4B0D3"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface Detector2
    {
    }
}

namespace Fei.Common.gen
{
    using System.Runtime.InteropServices;

    [ComImport, Guid("245DFC8F-4AD0-4CA3-A27B-EA377A1659E6"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface TransformationMatrix2D
    {
    }

    [ComImport, Guid("D1A051A1-714A-4985-B1D4-6461E1E4DF42"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface RectangleFloat
    {
    }

    [ComImport, Guid("A3B60E6D-0EAF-4A25-A8C5-2F7AA9248D58"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface Size2DInt
    {
    }

    [ComImport, Guid("33A38142-1652-4C99-A9BF-2F81423041A7"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IMutableObjectCollection
    {
    }
}

namespace Fei.Imaging.gen.Scanning
{
    using System.Runtime.InteropServices;

    [ComImport, Guid("CDDD3F97-7866-4B4A-84C4-1E4D0532951C"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPattern
    {
    }

    [ComImport, Guid("5D584A3F-0B0D-4497-A076-44017D1AFC66"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ScanPosition
    {
    }
}

namespace Fei.Imaging.gen.Pipeline
{
    using System.Runtime.InteropServices;

    [ComImport, Guid("B985612A-80C8-4D83-8B30-ADCCE893899A"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IPipelineSource
    {
    }
}
