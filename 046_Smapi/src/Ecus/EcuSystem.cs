/*
 * Public ECU system identifiers, taken by ICProduct and ICBatch overloads as an alternative to raw
 * CAN address bytes. The current members fit in one byte, with Global at 0xff and None at 0xfe.
 */
namespace Smapi.Ecus
{
    using System;

    public enum EcuSystem
    {
        Global = 0xff,
        None = 0xfe,
        RPS = 0xfc,
        BMU = 0xf3,
        HMS = 0xef,
        RTI = 0xfb,
        TCO = 0xee,
        DCS = 0xec,
        TGS = 0xeb,
        LDW = 0xe8,
        BWE = 230, // 0x000000E6
        CSS = 100, // 0x00000064
        RTC = 0x4A,
        WTA = 0x45,
        ATA = 0x44,
        SMA = 0x40,
        EEC = 0x3d,
        TPM = 0x33,
        COOIM = 50, // 0x00000032
        APS = 0x30,
        SMS = 0x2f,
        BWS = 0x2e,
        AUS = 0x2c,
        DIS = 0x2a,
        CTS = 40, // 0x00000028
        COO = 0x27,
        BCS = 0x21,
        VIS = 30, // 0x0000001E
        LAS = 0x1d,
        ACS = 0x1b,
        ACC = 0x19,
        ICL = 0x17,
        DAS = 0x11,
        RET = 0x10,
        BMS = 11, // 0x0000000B
        AWD = 4,
        GMS = 3,
        EMS = 0,
        /// <summary>
        /// The Obsolete members lie at 0x100 to 0x400, above the byte range. Casting one to byte
        /// drops the high bits, so Default (0x100) becomes 0, which is EMS.
        /// </summary>
        [Obsolete]
        ECU = 0x400,
        [Obsolete]
        TEST = 0x300,
        [Obsolete]
        Common = 0x200,
        [Obsolete]
        Default = 0x100
    }
}
