using Smapi.Collections;
using Smapi.Errors;
using Smapi.Libraries.Kwp2000;
using Smapi.Libraries.Kwp2000.Parameters;
using Xunit;

namespace Smapi.Tests
{
    public class Kwp2000Tests
    {
        private static ICKwp2000 EngineUnit()
        {
            ICProduct product = CAppFactory.CreateProduct();
            Assert.Equal(ScommHResult.SN_OK, product.ConnectToCAN());
            DefaultEcuList ecus;
            Assert.Equal(ScommHResult.SN_OK, product.ReadAllECUs(out ecus));
            ICDefaultEcu ecu;
            Assert.Equal(ScommHResult.SN_OK, product.GetOneECU((byte)0x00, out ecu));
            return new CKwp2000Factory().CreateInstance(ecu);
        }

        [Fact]
        public void ReadsTheStoredTroubleCodesOfAControlUnit()
        {
            byte numberOfDtc;
            DtcAndStatus[] dtcs;
            Assert.Equal(ScommHResult.SN_OK, EngineUnit().ReadDiagnosticTroubleCodesByStatus(0x00, 0xFF00, out numberOfDtc, out dtcs));

            Assert.Equal(1, numberOfDtc);
            Assert.Equal(0x100, dtcs[0].DtcNumber);
            Assert.Equal(0x20, dtcs[0].StatusOfDtc);
        }

        [Fact]
        public void AServiceTheUnitRefusesGivesItsNegativeResponse()
        {
            NegativeResponseException e = Assert.Throws<NegativeResponseException>(() => EngineUnit().StartDiagnosticSession(0x81));
            Assert.Equal(0x11, e.ResponseCode);
        }
    }
}
