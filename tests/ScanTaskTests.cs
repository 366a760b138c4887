/*
 * Tests a scan task through several interfaces of one object. These cover setting and reading its
 * parameters, how start, stop and abort affect the task and its scan, the order of its notices,
 * starting without a pattern, alternation and detector selection. Watch subscribes recorders to
 * both event interfaces, all writing into one seen list. It returns the two providers so a test
 * can end their notices.
 */
namespace IomAcquisitionScanRCW.Tests
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;
    using Xunit;

    public class ScanTaskTests
    {
        private readonly List<string> seen = new List<string>();

        private IDisposable[] Watch(object task)
        {
            var events = Notices.Of<IScanTaskEvents_Event>(task);
            events.OnStateChanged += state => seen.Add("state " + (int)state);
            events.OnError += () => seen.Add("error");
            events.OnScanStateChanged += state => seen.Add(state.ToString());
            var events2 = Notices.Of<IScanTaskEvents2_Event>(task);
            events2.OnStopped += () => seen.Add("stopped");
            // Adds a suffix only when the description is empty, so the expected strings show that
            // each failure seen carries text.
            events2.OnFailed += (hr, description) => seen.Add("failed " + hr.ToString("X8") + (description.Length > 0 ? "" : " without a description"));
            events2.OnWaiting += () => seen.Add("waiting");
            return new[] { (IDisposable)events, (IDisposable)events2 };
        }

        [Fact]
        public void TaskRunsItsParametersAndMakesItsScanUnavailable()
        {
            var scan = new ScanClass();
            ScanTask task = scan.CreateTask();
            // This is the same task seen through IScanParameters, so a value set through either
            // view is read back through the other.
            var parameters = (IScanParameters)task;
            Pattern pattern = new Pattern(), other = new Pattern();
            Position current = new Position(), end = new Position();
            var transformation = new Transformation();
            // A task with no pattern cannot start.
            Assert.False(task.IsStartable());
            task.SetScanPattern(pattern);
            task.SetCurrentPosition(current);
            parameters.SetEndPosition(end);
            task.SetScanTransformation(transformation);
            Assert.Same(pattern, parameters.GetScanPattern());
            Assert.Same(current, parameters.GetCurrentPosition());
            Assert.Same(end, task.GetEndPosition());
            Assert.Same(transformation, task.GetScanTransformation());
            parameters.SetScanPattern(other);
            Assert.Same(other, task.GetScanPattern());

            Assert.True(task.IsStartable());
            task.Start();
            // A running task is not startable again, and its scan reports itself unavailable.
            Assert.False(task.IsStartable());
            Assert.False(scan.IsAvailable());
            task.Wait();
            task.Continue();
            task.Synchronize();
            task.Stop();
            Assert.True(scan.IsAvailable());
            task.Start();
            // Abort, like Stop, makes the scan available again and leaves the task ready to start
            // once more.
            task.Abort();
            Assert.True(scan.IsAvailable());
            Assert.True(task.IsStartable());
        }

        [Fact]
        public void TaskNoticesFollowItsStates()
        {
            ScanTask task = new ScanClass().CreateTask();
            IDisposable[] providers = Watch(task);
            task.SetScanPattern(new Pattern());
            task.Start();
            task.Wait();
            task.Continue();
            task.Stop();
            task.Start();
            task.Abort();
            // Each change raises ScanStateChanged and then StateChanged, with running as 1,
            // waiting 2, stopping 3 and idle 0. Wait adds waiting; Stop goes through stopping to
            // idle and then raises stopped. Abort goes straight to idle and raises failed 80004004
            // instead of stopped.
            Assert.Equal(new[] {
                "ScanState_Running", "state 1", "ScanState_Waiting", "state 2", "waiting", "ScanState_Running", "state 1",
                "ScanState_Stopping", "state 3", "ScanState_Idle", "state 0", "stopped",
                "ScanState_Running", "state 1", "ScanState_Idle", "state 0", "failed 80004004" }, seen);

            // Disposing both providers ends every notice, so the Start and Stop after it add
            // nothing and the count stays 17.
            foreach (IDisposable provider in providers)
                provider.Dispose();
            task.Start();
            task.Stop();
            Assert.Equal(17, seen.Count);
        }

        [Fact]
        public void StartingATaskWithNoPatternFails()
        {
            // Made directly rather than from a scan, and given no pattern.
            var task = new ScanTaskClass();
            Watch(task);
            Assert.Throws<COMException>(() => task.Start());
            // Only error and failed arrive; no state notice is raised.
            Assert.Equal(new[] { "error", "failed 8000FFFF" }, seen);
        }

        [Fact]
        public void AlternationMovesTheActiveScan()
        {
            var alternating = (IAlternatingScanAcquisition2)new ScanClass().CreateTask();
            Assert.NotNull(alternating.GetScans());
            // The active index starts at 0, and one skip moves it to 1.
            Assert.Equal(0, alternating.GetActiveScanIndex());
            alternating.SkipAlternation();
            Assert.Equal(1, alternating.GetActiveScanIndex());
        }

        [Fact]
        public void SelectionHoldsTheContextsAdded()
        {
            var scan = new ScanClass();
            IScanningDetectorContext context = ((IScanSynchronizable)scan).CreateScanningContext();
            Assert.NotNull(context.Detector);
            // Output gives the same object each time it is read.
            Assert.Same(context.Output, context.Output);
            ScanTask task = scan.CreateTask();
            var selection = (IDetectorSelection)task;
            IScanningDetectorContextCollection contexts = selection.ScanningDetectorContexts;
            // A context can be selectable without being selected; only adding it to the collection
            // selects it.
            Assert.True(selection.IsSelectable(context));
            Assert.False(task.IsSelected(context));

            contexts.Add(context);
            Assert.Equal(1, contexts.Count);
            Assert.Same(context, contexts[0]);
            Assert.True(selection.IsSelected(context));
            contexts.Remove(context);
            Assert.False(selection.IsSelected(context));
            contexts.Add(context);
            contexts.Clear();
            Assert.Equal(0, contexts.Count);
            // Indexing an empty collection throws ArgumentException.
            Assert.Throws<ArgumentException>(() => contexts[0]);
        }
    }
}
