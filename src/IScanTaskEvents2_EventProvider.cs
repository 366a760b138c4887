namespace IomAcquisitionScanRCW {
    internal sealed partial class IScanTaskEvents2_EventProvider {
        event IScanTaskEvents2_OnStoppedEventHandler IScanTaskEvents2_Event.OnStopped {
            add { add_OnStopped(value); }
            remove { remove_OnStopped(value); }
        }

        event IScanTaskEvents2_OnFailedEventHandler IScanTaskEvents2_Event.OnFailed {
            add { add_OnFailed(value); }
            remove { remove_OnFailed(value); }
        }

        event IScanTaskEvents2_OnWaitingEventHandler IScanTaskEvents2_Event.OnWaiting {
            add { add_OnWaiting(value); }
            remove { remove_OnWaiting(value); }
        }

        /// <summary>
        /// Unadvises every sink still listed and releases the connection point, so that a later add
        /// looks it up again. Does nothing when no connection point is held.
        /// </summary>
        public void Finalize() {
            lock (this) {
                if (null == m_ConnectionPoint)
                    return;
                foreach (IScanTaskEvents2_SinkHelper sinkHelper in m_aEventSinkHelpers)
                    m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                m_ConnectionPoint = null;
                m_aEventSinkHelpers = null;
            }
        }
    }
}
