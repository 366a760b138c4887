/*
 * Tests the scan object: its idle pattern and the answers it gives for patterns, its notices until
 * they are unsubscribed, and its factory and raster-size views.
 */
namespace IomAcquisitionScanRCW.Tests
{
    using System;
    using System.Collections.Generic;
    using Xunit;

    public class ScanTests
    {
        [Fact]
        public void ScanKeepsItsIdlePatternAndAnswersForPatterns()
        {
            var scan = new ScanClass();
            var pattern = new Pattern();
            Assert.True(scan.IsAvailable());
            Assert.Null(scan.GetIdleScanPattern());
            scan.SetIdleScanPattern(pattern);
            Assert.Same(pattern, scan.GetIdleScanPattern());
            Assert.NotNull(scan.GetBoundingBox(pattern));
            // GetScanRange returns the same object on every call.
            Assert.Same(scan.GetScanRange(), scan.GetScanRange());
            Assert.True(scan.GetFrameTime(pattern) > 0);
            // A new task does not take on the scan's idle pattern.
            Assert.Null(scan.CreateTask().GetScanPattern());
        }

        [Fact]
        public void ScanNoticesReachTheirHandlersUntilUnsubscribed()
        {
            var scan = new ScanClass();
            var notices = Notices.Of<IScanEvents_Event>(scan);
            var seen = new List<object>();
            IScanEvents_OnIsAvailableChangedEventHandler available = isAvailable => seen.Add(isAvailable);
            IScanEvents_OnIdleScanPatternChangedEventHandler idle = idlePattern => seen.Add(idlePattern);
            notices.OnIsAvailableChanged += available;
            notices.OnIdleScanPatternChanged += idle;
            var pattern = new Pattern();
            scan.SetIdleScanPattern(pattern);
            ScanTask task = scan.CreateTask();
            task.SetScanPattern(pattern);
            task.Start();
            task.Stop();
            // The idle notice carries the pattern itself; the task's start then gives false and
            // its stop gives true.
            Assert.Equal(new object[] { pattern, false, true }, seen);

            notices.OnIsAvailableChanged -= available;
            notices.OnIdleScanPatternChanged -= idle;
            scan.SetIdleScanPattern(null);
            ((IDisposable)notices).Dispose();
            // Nothing is recorded after the handlers are removed, not even the null pattern set
            // above.
            Assert.Equal(3, seen.Count);
        }

        [Fact]
        public void FactoryCreatesScansAndRasterSizesAreIndexed()
        {
            Scan scan = new Scan();
            var made = (IScan)((IScanFactory)scan).CreateScan();
            Assert.True(made.IsAvailable());
            // CreateScan returns a different scan, which is available.
            Assert.NotSame(scan, made);

            var sizes = (IRasterSizeCollection)scan;
            Assert.True(sizes.Count > 0);
            Assert.NotNull(sizes[sizes.Count - 1]);
            // Count is one past the last index, and reading it throws ArgumentException.
            Assert.Throws<ArgumentException>(() => sizes[sizes.Count]);
        }
    }
}
