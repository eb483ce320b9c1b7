using BrireBex.SelectObjects;
using SelectLib;
using Xunit;

namespace SelectLib.Tests
{
    public class ErrorMappingTests
    {
        [Theory]
        [InlineData((int)ErrorCode.NoEnvelope, (int)ApiErrorCode.OutOfApplicationRange)]
        [InlineData((int)ErrorCode.NoApplication, (int)ApiErrorCode.OutOfApplicationRange)]
        [InlineData((int)ErrorCode.HighAmbient, (int)ApiErrorCode.CondensingTempTooHigh)]
        [InlineData((int)ErrorCode.LowSuperheatRiskZone, (int)ApiErrorCode.LowSuctionGasSuperheatRiskZone)]
        [InlineData((int)ErrorCode.IncompatibleMultiStageCycle, (int)ApiErrorCode.IncompatibleMultiStageCycle)]
        [InlineData((int)ErrorCode.Engineering, (int)ApiErrorCode.NoError)]
        [InlineData((int)ErrorCode.WetInjection, (int)ApiErrorCode.CouldNotOpenDatabase)]
        public void InternalCodesReachTheirPublicCode(int internalCode, int publicCode)
        {
            Assert.Equal(publicCode, (int)ApiErrorHandling.GetApiErrorCode((ErrorCode)internalCode));
        }
    }
}
