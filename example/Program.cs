/*
 * Drives a scan COM object from start to finish and prints each answer and each notice. Notices
 * comes first: it builds an event provider for a given _Event interface over the scan or task, and
 * handlers go on before the calls that raise them. The scan is queried with an idle pattern set,
 * then a task is made and Start is tried once without a pattern. It is then given a pattern,
 * positions, a transformation and a detector context, and runs through start, wait, continue, an
 * alternation skip and stop. Last, every handler is removed again.
 */
namespace IomAcquisitionScanRCW.Example
{
    using System;
    using System.Runtime.InteropServices;
    using Fei.Common.gen;
    using Fei.Imaging.gen.Scanning;
    using IomAcquisitionCoreRCW;

    /// <summary>
    /// An empty class is enough here, because this code only hands the object to the scan and task
    /// and never reads from it.
    /// </summary>
    public class Pattern : IPattern
    {
    }

    public class Position : ScanPosition
    {
    }

    public class Transformation : TransformationMatrix2D
    {
    }

    public static class Program
    {
        /// <summary>
        /// On .NET Framework, scan.OnIsAvailableChanged += ... is enough. Mono lacks that part of the
        /// runtime, so this creates the provider that the _Event interface's ComEventInterface names.
        /// </summary>
        private static T Notices<T>(object source)
        {
            // Reads the first ComEventInterface attribute declared on T; an interface without one
            // makes the [0] index throw.
            var attribute = (ComEventInterfaceAttribute)typeof(T).GetCustomAttributes(typeof(ComEventInterfaceAttribute), false)[0];
            // Passes source as the only constructor argument, so the provider listens to that one
            // object.
            return (T)Activator.CreateInstance(attribute.EventProvider, source);
        }

        private static void OnIsAvailableChanged(bool isAvailable) => Console.WriteLine("  notice: scan available " + isAvailable);
        private static void OnIdleScanPatternChanged(IPattern pattern) => Console.WriteLine("  notice: idle pattern " + (pattern == null ? "none" : "set"));
        private static void OnStateChanged(TaskState state) => Console.WriteLine("  notice: task state " + (int)state);
        private static void OnError() => Console.WriteLine("  notice: error");
        private static void OnScanStateChanged(ScanState state) => Console.WriteLine("  notice: " + state);
        private static void OnStopped() => Console.WriteLine("  notice: stopped");
        /// <summary>
        /// X8 prints the HRESULT as eight hex digits, so the negative value the task tests see
        /// after Abort appears as 80004004.
        /// </summary>
        private static void OnFailed(int hr, string description) => Console.WriteLine("  notice: failed 0x" + hr.ToString("X8") + ", " + description);
        private static void OnWaiting() => Console.WriteLine("  notice: waiting");

        public static void Main()
        {
            var scan = new ScanClass();
            // The handlers are added before SetIdleScanPattern, so the idle-pattern notice that
            // call raises is printed.
            var scanNotices = Notices<IScanEvents_Event>(scan);
            scanNotices.OnIsAvailableChanged += OnIsAvailableChanged;
            scanNotices.OnIdleScanPatternChanged += OnIdleScanPatternChanged;

            var pattern = new Pattern();
            scan.SetIdleScanPattern(pattern);
            Console.WriteLine("scan available: " + scan.IsAvailable());
            Console.WriteLine("frame time: " + scan.GetFrameTime(pattern) + " s");
            Console.WriteLine("bounding box: " + (scan.GetBoundingBox(pattern) != null ? "received" : "none"));
            Console.WriteLine("scan range: " + (scan.GetScanRange() != null ? "received" : "none"));

            // The task has no pattern at first, which is why the Start below fails.
            ScanTask task = scan.CreateTask();
            // A task's notices are split over two event interfaces, so it takes two providers,
            // each listening on its own.
            var taskNotices = Notices<IScanTaskEvents_Event>(task);
            var taskNotices2 = Notices<IScanTaskEvents2_Event>(task);
            taskNotices.OnStateChanged += OnStateChanged;
            taskNotices.OnError += OnError;
            taskNotices.OnScanStateChanged += OnScanStateChanged;
            taskNotices2.OnStopped += OnStopped;
            taskNotices2.OnFailed += OnFailed;
            taskNotices2.OnWaiting += OnWaiting;

            try
            {
                // Besides throwing, this raises the error and failed notices, so both print ahead
                // of the catch message.
                task.Start();
            }
            catch (COMException e)
            {
                Console.WriteLine("start without a pattern: 0x" + e.ErrorCode.ToString("X8"));
            }

            task.SetScanPattern(pattern);
            task.SetCurrentPosition(new Position());
            task.SetEndPosition(new Position());
            task.SetScanTransformation(new Transformation());
            // The context comes from the scan, seen through IScanSynchronizable, and is added to
            // the task's selection below.
            IScanningDetectorContext context = ((IScanSynchronizable)scan).CreateScanningContext();
            var selection = (IDetectorSelection)task;
            selection.ScanningDetectorContexts.Add(context);
            Console.WriteLine("context selected: " + selection.IsSelected(context));
            // Prints true now that a pattern is set; before SetScanPattern this gave false.
            Console.WriteLine("startable: " + task.IsStartable());
            // Starting makes the scan unavailable and raises the scan's availability notice, then
            // Wait and Continue move the task to waiting and back to running.
            task.Start();
            task.Wait();
            task.Continue();
            var alternating = (IAlternatingScanAcquisition2)task;
            // Moves the active scan index from 0 to 1, so the next line prints 1.
            alternating.SkipAlternation();
            Console.WriteLine("active scan: " + alternating.GetActiveScanIndex());
            // Passes through stopping to idle, raises stopped, and makes the scan available again.
            task.Stop();

            // Once the last handler of a provider is removed, the provider lets go of its
            // connection point.
            scanNotices.OnIsAvailableChanged -= OnIsAvailableChanged;
            scanNotices.OnIdleScanPatternChanged -= OnIdleScanPatternChanged;
            taskNotices.OnStateChanged -= OnStateChanged;
            taskNotices.OnError -= OnError;
            taskNotices.OnScanStateChanged -= OnScanStateChanged;
            taskNotices2.OnStopped -= OnStopped;
            taskNotices2.OnFailed -= OnFailed;
            taskNotices2.OnWaiting -= OnWaiting;
        }
    }
}
