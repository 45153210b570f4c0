/*
 * Tests the Smapi KWP2000 library against the native product. Every call to EngineUnit starts a
 * new licensed default session, connects to CAN, reads all ECUs and wraps unit 0x00 as a KWP2000
 * interface, so no state is shared between tests. The licence test instead uses the product that
 * CAppFactory creates, which connects but refuses to read control units. The remaining tests check
 * stored trouble codes, the status read and a negative response from the unit.
 */
using Smapi.Collections;
using Smapi.Errors;
using Smapi.Libraries.Kwp2000;
using Smapi.Libraries.Kwp2000.Parameters;
using Xunit;

namespace Smapi.Tests
{
    public class Kwp2000Tests
    {
        private static unsafe ICKwp2000 EngineUnit()
        {
            // The test begins behind the licence: its own session of the stand-in, as a licensed
            // application would have it.
            ICProduct product = new CProduct(ScommNative.Objects.New<ICS_Product>(ScommNative.Product.CreateDefault()));
            // Each setup step must return SN_OK, so a failure is reported at the step that failed.
            Assert.Equal(ScommHResult.SN_OK, product.ConnectToCAN());
            DefaultEcuList ecus;
            Assert.Equal(ScommHResult.SN_OK, product.ReadAllECUs(out ecus));
            ICDefaultEcu ecu;
            Assert.Equal(ScommHResult.SN_OK, product.GetOneECU((byte)0x00, out ecu));
            return new CKwp2000Factory().CreateInstance(ecu);
        }

        [Fact]
        public void NoControlUnitIsReadWithoutALicence()
        {
            ICProduct product = CAppFactory.CreateProduct();
            Assert.Equal(ScommHResult.SN_OK, product.ConnectToCAN());
            DefaultEcuList ecus;

            // ThrowsAny also accepts a subclass of HResultException, and the refusal must carry
            // EN_LICENSE_IS_NOT_USABLE.
            HResultException refused = Assert.ThrowsAny<HResultException>(() => product.ReadAllECUs(out ecus));
            Assert.Equal(ScommHResult.EN_LICENSE_IS_NOT_USABLE, refused.HResult);
        }

        [Fact]
        public void ReadsTheStoredTroubleCodesOfAControlUnit()
        {
            byte numberOfDtc;
            DtcAndStatus[] dtcs;
            // The unit holds one stored code: number 0x100 with status 0x20.
            Assert.Equal(ScommHResult.SN_OK, EngineUnit().ReadDiagnosticTroubleCodesByStatus(0x00, 0xFF00, out numberOfDtc, out dtcs));

            Assert.Equal(1, numberOfDtc);
            Assert.Equal(0x100, dtcs[0].DtcNumber);
            Assert.Equal(0x20, dtcs[0].StatusOfDtc);
        }

        [Fact]
        public void ReadsTheStatusOfTheLastTroubleCode()
        {
            byte numberOfDtc;
            DtcInfo[] dtcs;
            Assert.Equal(ScommHResult.SN_OK, EngineUnit().ReadStatusOfDiagnosticTroubleCodes(0xFF00, out numberOfDtc, out dtcs));

            Assert.Equal(1, numberOfDtc);
            // Assert.Single checks that the array length matches the count of 1.
            Assert.Single(dtcs);
            Assert.Equal(0x100, dtcs[0].DtcNumber);
            Assert.Equal(0x20, dtcs[0].StatusOfDtc);
        }

        [Fact]
        public void AServiceTheUnitRefusesGivesItsNegativeResponse()
        {
            // The unit refuses this session request, and the library raises it as
            // NegativeResponseException with the unit's response code.
            NegativeResponseException e = Assert.Throws<NegativeResponseException>(() => EngineUnit().StartDiagnosticSession(0x81));
            Assert.Equal(0x11, e.ResponseCode);
        }
    }
}
