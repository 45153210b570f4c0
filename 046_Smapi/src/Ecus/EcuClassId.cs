/*
 * Internal class identifiers with CS_ prefixes. Each value from 0 (CS_DEFAULT) to 0x3a (CS_FLC1)
 * is used exactly once, 59 members in all, so every integer in that range names a member.
 */
namespace Smapi.Ecus
{
    internal enum EcuClassId
    {
        CS_FLC1 = 0x3a,
        CS_BCI1 = 0x39,
        CS_DIS2 = 0x38,
        CS_AUS3 = 0x37,
        CS_BMU5 = 0x36,
        CS_ICL2_RECOVERY = 0x35,
        CS_ZF3 = 0x34,
        CS_OPC4_BOOT = 0x33,
        CS_S6_BOOT = 50, // 0x32
        CS_ELC4 = 0x31,
        CS_S8 = 0x30,
        CS_EEC3 = 0x2f,
        CS_C200 = 0x2e,
        CS_HMS1 = 0x2d,
        CS_CLS1 = 0x2c,
        CS_ZF = 0x2b,
        CS_WTA = 0x2a,
        CS_TPM = 0x29,
        CS_TCOSC2 = 40, // 0x28
        CS_TCOSC1 = 0x27,
        CS_TCO = 0x26,
        CS_SVIP = 0x25,
        CS_SCR = 0x24,
        CS_S7 = 0x23,
        CS_S6IM = 0x22,
        CS_S6 = 0x21,
        CS_RET2 = 0x20,
        CS_RET = 0x1f,
        CS_OPC5 = 30, // 0x1E
        CS_OPC = 0x1d,
        CS_LDW = 0x1c,
        CS_LAS2 = 0x1b,
        CS_LAS = 0x1a,
        CS_ICL2 = 0x19,
        CS_ICL = 0x18,
        CS_ELC3 = 0x17,
        CS_EBS_5 = 0x16,
        CS_CUV = 0x15,
        CS_CTR = 20, // 0x14
        CS_CSS = 0x13,
        CS_COO7 = 0x12,
        CS_COO6 = 0x11,
        CS_COO4 = 0x10,
        CS_BWS = 15, // 0x0F
        CS_BCS = 14, // 0x0E
        CS_AWD = 13, // 0x0D
        CS_DAS = 12, // 0x0C
        CS_DIS = 11, // 0x0B
        CS_AUS = 10, // 0x0A
        CS_ATA = 9,
        CS_APS = 8,
        CS_ACS = 7,
        CS_ACC = 6,
        CS_ABS = 5,
        CS_A4 = 4,
        /// <summary>
        /// These numbers differ from EcuBaseType's: CS_ECU is 3 here while EcuBaseType.Ecu is 4,
        /// and CS_DEFAULT is 0 while DefaultEcu is 1. A cast between the two enums therefore does
        /// not keep the names.
        /// </summary>
        CS_ECU = 3,
        CS_TEST = 2,
        CS_COMMON = 1,
        CS_DEFAULT = 0
    }
}
