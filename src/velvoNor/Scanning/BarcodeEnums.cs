/*
 * Flag sets for barcode scanning: search directions and symbologies. Each member is a distinct
 * power of two, so values can be OR-ed together.
 */
using System;

namespace Velneto.RISr2.velvoNor.Scanning
{
    [Flags]
    public enum r2Directions
    {
        /// <summary>
        /// None is the empty set, and a combination such as East | West equals 5.
        /// </summary>
        None = 0,
        East = 1,
        South = 2,
        West = 4,
        North = 8
    }

    [Flags]
    public enum r2Symbologies
    {
        AustraliaPost = 1,
        Codabar = 2,
        Code11 = 4,
        Code128 = 8,
        Code32 = 16,
        Code39 = 32,
        Code93 = 64,
        Datamatrix = 128,
        Ean13 = 256,
        Ean8 = 512,
        I2of5 = 1024,
        IntelligentMail = 2048,
        Itf14 = 4096,
        MicroQr = 8192,
        Patch = 16384,
        Pdf417 = 32768,
        Planet = 65536,
        Postnet = 131072,
        Plus2 = 262144,
        Plus5 = 524288,
        Qr = 1048576,
        Rm4scc = 2097152,
        Rss14 = 4194304,
        RssLimited = 8388608,
        Telepen = 16777216,
        Upca = 33554432,
        Upce = 67108864
    }
}
