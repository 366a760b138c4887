/*
 * Checks that ScanState has the same names as the MIDL enum, with each name having the same value.
 */
namespace IomAcquisitionScanRCW.Tests
{
    using System;
    using Xunit;

    public class ScanStateTests
    {
        [Fact]
        public void ScanStateAgreesWithTheMidlEnum()
        {
            Type midl = typeof(__MIDL___MIDL_itf_IomAcquisitionScan_0001_0068_0001);
            // GetNames lists names in value order, so this also compares their order.
            Assert.Equal(Enum.GetNames(midl), Enum.GetNames(typeof(ScanState)));
            foreach (ScanState state in Enum.GetValues(typeof(ScanState)))
                Assert.Equal((int)Enum.Parse(midl, state.ToString()), (int)state);
        }
    }
}
