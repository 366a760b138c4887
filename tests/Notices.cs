namespace IomAcquisitionScanRCW.Tests
{
    using System;
    using System.Runtime.InteropServices;
    using Fei.Common.gen;
    using Fei.Imaging.gen.Scanning;

    public class Pattern : IPattern
    {
    }

    public class Position : ScanPosition
    {
    }

    public class Transformation : TransformationMatrix2D
    {
    }

    /// <summary>
    /// Mono does not join a COM class's events to their provider, so the tests create the provider
    /// as the runtime does: from the _Event interface's ComEventInterface attribute, over the object.
    /// </summary>
    public static class Notices
    {
        public static T Of<T>(object source)
        {
            var attribute = (ComEventInterfaceAttribute)typeof(T).GetCustomAttributes(typeof(ComEventInterfaceAttribute), false)[0];
            return (T)Activator.CreateInstance(attribute.EventProvider, source);
        }
    }
}
