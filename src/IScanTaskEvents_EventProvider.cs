namespace IomAcquisitionScanRCW {
    internal sealed partial class IScanTaskEvents_EventProvider {
        event IScanTaskEvents_OnStateChangedEventHandler IScanTaskEvents_Event.OnStateChanged {
            add { add_OnStateChanged(value); }
            remove { remove_OnStateChanged(value); }
        }

        event IScanTaskEvents_OnErrorEventHandler IScanTaskEvents_Event.OnError {
            add { add_OnError(value); }
            remove { remove_OnError(value); }
        }

        event IScanTaskEvents_OnScanStateChangedEventHandler IScanTaskEvents_Event.OnScanStateChanged {
            add { add_OnScanStateChanged(value); }
            remove { remove_OnScanStateChanged(value); }
        }

        /// <summary>
        /// Unadvises every sink still listed and releases the connection point, so that a later add
        /// looks it up again. Does nothing when no connection point is held.
        /// </summary>
        public void Finalize() {
            lock (this) {
                if (null == m_ConnectionPoint)
                    return;
                foreach (IScanTaskEvents_SinkHelper sinkHelper in m_aEventSinkHelpers)
                    m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                m_ConnectionPoint = null;
                m_aEventSinkHelpers = null;
            }
        }
    }
}
