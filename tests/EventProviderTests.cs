/*
 * Tests the rules of the scan's event provider, which the other tests rely on. Each test counts
 * handler calls around one action: IdleNotices sets a new idle pattern, and AvailableNotices
 * starts and stops a task. The tests cover which handler a notice reaches, which delegate a remove
 * takes, subscribing again after the last handler is gone, and Dispose. xUnit makes a new instance
 * for each test, so every test begins with a fresh scan and provider and both counters at zero.
 */
namespace IomAcquisitionScanRCW.Tests
{
    using System;
    using System.Reflection;
    using Fei.Imaging.gen.Scanning;
    using Xunit;

    /// <summary>
    /// The rules of the scan's event provider, on which every notice rests.
    /// </summary>
    public class EventProviderTests
    {
        private readonly ScanClass scan = new ScanClass();
        private readonly IScanEvents_Event notices;
        private int availableCalls;
        private int idleCalls;

        public EventProviderTests()
        {
            notices = Notices.Of<IScanEvents_Event>(scan);
        }

        private void OnAvailable(bool isAvailable)
        {
            availableCalls++;
        }

        private void OnIdle(IPattern pattern)
        {
            idleCalls++;
        }

        private int IdleNotices()
        {
            idleCalls = 0;
            // Raises one idle notice for each idle handler that is subscribed.
            scan.SetIdleScanPattern(new Pattern());
            return idleCalls;
        }

        private int AvailableNotices()
        {
            availableCalls = 0;
            // A start and a stop each change the scan's availability, so one available handler
            // counts 2.
            ScanTask task = scan.CreateTask();
            task.SetScanPattern(new Pattern());
            task.Start();
            task.Stop();
            return availableCalls;
        }

        [Fact]
        public void NoticeReachesOnlyTheHandlerOfItsKind()
        {
            notices.OnIsAvailableChanged += OnAvailable;
            // Only the availability handler is subscribed, so the idle notice reaches nothing.
            Assert.Equal(0, IdleNotices());
            notices.OnIdleScanPatternChanged += OnIdle;
            Assert.Equal(1, IdleNotices());
            Assert.Equal(2, AvailableNotices());
        }

        [Fact]
        public void RemoveTakesOneEqualDelegateAndIgnoresOthers()
        {
            // Removing a handler that was never added does nothing and does not throw, for either
            // event.
            notices.OnIdleScanPatternChanged -= OnIdle;
            notices.OnIdleScanPatternChanged += OnIdle;
            notices.OnIdleScanPatternChanged += OnIdle;
            notices.OnIsAvailableChanged -= OnAvailable;
            // A new lambda is not equal to any added delegate, so nothing is removed and both adds
            // of OnIdle still count.
            notices.OnIdleScanPatternChanged -= pattern => idleCalls++;
            Assert.Equal(2, IdleNotices());
            // A new delegate over the same method and target is equal to the added ones, and only
            // one copy is removed.
            notices.OnIdleScanPatternChanged -= new IScanEvents_OnIdleScanPatternChangedEventHandler(OnIdle);
            Assert.Equal(1, IdleNotices());
            notices.OnIdleScanPatternChanged -= OnIdle;
            Assert.Equal(0, IdleNotices());
        }

        [Fact]
        public void AddWorksAgainAfterTheLastRemove()
        {
            notices.OnIsAvailableChanged += OnAvailable;
            notices.OnIdleScanPatternChanged += OnIdle;
            notices.OnIdleScanPatternChanged -= OnIdle;
            Assert.Equal(2, AvailableNotices());
            notices.OnIsAvailableChanged -= OnAvailable;
            // After the last handler of either kind is gone, the provider holds no connection
            // point. This reads the private field by name, so renaming it breaks the test.
            Assert.Null(notices.GetType().GetField("m_ConnectionPoint", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(notices));
            notices.OnIdleScanPatternChanged += OnIdle;
            // A new add reconnects: the idle handler counts 1, while the removed availability
            // handler stays silent.
            Assert.Equal(1, IdleNotices());
            Assert.Equal(0, AvailableNotices());
        }

        [Fact]
        public void DisposeStopsEveryNotice()
        {
            notices.OnIsAvailableChanged += OnAvailable;
            notices.OnIdleScanPatternChanged += OnIdle;
            notices.OnIdleScanPatternChanged += OnIdle;
            ((IDisposable)notices).Dispose();
            // Dispose removed both copies of OnIdle and the availability handler.
            Assert.Equal(0, IdleNotices());
            Assert.Equal(0, AvailableNotices());
            notices.OnIdleScanPatternChanged += OnIdle;
            // The provider can still be used after Dispose: a single add counts 1.
            Assert.Equal(1, IdleNotices());
        }
    }
}
