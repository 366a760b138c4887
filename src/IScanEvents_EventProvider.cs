namespace IomAcquisitionScanRCW {
    internal sealed partial class IScanEvents_EventProvider {
        event IScanEvents_OnIsAvailableChangedEventHandler IScanEvents_Event.OnIsAvailableChanged {
            add { add_OnIsAvailableChanged(value); }
            remove { remove_OnIsAvailableChanged(value); }
        }

        event IScanEvents_OnIdleScanPatternChangedEventHandler IScanEvents_Event.OnIdleScanPatternChanged {
            add { add_OnIdleScanPatternChanged(value); }
            remove { remove_OnIdleScanPatternChanged(value); }
        }

        /// <summary>
        /// Unadvises every sink still listed and releases the connection point, so that a later add
        /// looks it up again. Does nothing when no connection point is held.
        /// </summary>
        public void Finalize() {
            lock (this) {
                if (null == m_ConnectionPoint)
                    return;
                foreach (IScanEvents_SinkHelper sinkHelper in m_aEventSinkHelpers)
                    m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                m_ConnectionPoint = null;
                m_aEventSinkHelpers = null;
            }
        }
    }
}
