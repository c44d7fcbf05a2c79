/*
 * Checks that the AccessFiles.Ams structs marshal to the byte layout of their blocks. Most tests
 * write values at fixed offsets of a zeroed block, read it through Read and assert sizes and field
 * values, while the route entry test also goes the other way through Write. Read and Write pass
 * data through unmanaged memory that is freed in finally, and the Put helpers write in the host's
 * byte order through BitConverter.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using Xunit;

namespace AccessFiles.Ams.Tests
{
    public class StructTests
    {
        /// <summary>
        /// Callers pass blocks at least as long as the marshalled size of T, because PtrToStructure
        /// reads that many bytes from the start of the copy.
        /// </summary>
        private static T Read<T>(byte[] block)
        {
            IntPtr ptr = Marshal.AllocHGlobal(block.Length);
            try
            {
                Marshal.Copy(block, 0, ptr, block.Length);
                return Marshal.PtrToStructure<T>(ptr);
            }
            finally
            {
                Marshal.FreeHGlobal(ptr);
            }
        }

        /// <summary>
        /// The block is sized by Marshal.SizeOf, so its length is the marshalled size the tests
        /// assert. fDeleteOld is false because the fresh allocation holds no earlier structure to
        /// free.
        /// </summary>
        private static byte[] Write<T>(T value)
        {
            byte[] block = new byte[Marshal.SizeOf<T>()];
            IntPtr ptr = Marshal.AllocHGlobal(block.Length);
            try
            {
                Marshal.StructureToPtr(value, ptr, false);
                Marshal.Copy(ptr, block, 0, block.Length);
                return block;
            }
            finally
            {
                Marshal.FreeHGlobal(ptr);
            }
        }

        /// <summary>
        /// Writes ASCII with no terminator; the zeroed block supplies the trailing zero where the
        /// marshaller ends the string.
        /// </summary>
        private static void Put(byte[] block, int offset, string text) => Encoding.ASCII.GetBytes(text).CopyTo(block, offset);

        /// <summary>
        /// Writes a four-byte int; the ushort overload below writes two bytes.
        /// </summary>
        private static void Put(byte[] block, int offset, int value) => BitConverter.GetBytes(value).CopyTo(block, offset);

        private static void PutUShort(byte[] block, int offset, ushort value) => BitConverter.GetBytes(value).CopyTo(block, offset);

        [Fact]
        public void RouteEntry_Is148BytesEachWayAndKeeps31CharactersOfName()
        {
            // The 34-character name is longer than the field, so marshalling keeps 31 characters
            // and puts a terminating zero at byte 31.
            var entry = new ST_AmsRouteEntry
            {
                sName = new string('N', 31) + "CUT",
                sNetID = "5.1.2.3.1.1",
                sAddress = "plc-line1",
                eTransport = 1,
                tTimeout = 5000,
                dwFlags = 2
            };

            byte[] block = Write(entry);

            Assert.Equal(148, block.Length);
            Assert.Equal(0, block[31]);
            // NetID starts at 32, address at 56, and the flags sit in the last four bytes, at 144
            // of 148.
            Assert.Equal("5.1.2.3.1.1", Encoding.ASCII.GetString(block, 32, 11));
            Assert.Equal("plc-line1", Encoding.ASCII.GetString(block, 56, 9));
            Assert.Equal(2, BitConverter.ToInt32(block, 144));

            var back = Read<ST_AmsRouteEntry>(block);
            Assert.Equal(new string('N', 31), back.sName);
            Assert.Equal("5.1.2.3.1.1", back.sNetID);
            Assert.Equal(2, back.dwFlags);
        }

        [Fact]
        public void RouteSystemEntry_HeadCountsThenDataBlockFromOffset44()
        {
            // 2092 bytes are the 44-byte head plus the 2048-byte data array. Counts 10 and 5 match
            // "plc-line1\0" and "PLC1\0".
            byte[] block = new byte[2092];
            Put(block, 12, 2000);
            Put(block, 32, 10);
            Put(block, 36, 5);
            Put(block, 44, "plc-line1\0PLC1\0");

            Assert.Equal(44, Marshal.SizeOf<ST_AmsRouteEntryHead>());
            Assert.Equal(2092, Marshal.SizeOf<ST_AmsRouteSystemEntry>());

            // The same block is read twice: once as the head alone, and once as the full entry,
            // whose arrData begins at offset 44.
            var head = Read<ST_AmsRouteEntryHead>(block);
            Assert.Equal(2000u, head.nTimeout);
            Assert.Equal(10u, head.cbAddress);
            Assert.Equal(5u, head.cbName);

            var entry = Read<ST_AmsRouteSystemEntry>(block);
            Assert.Equal(2048, entry.arrData.Length);
            Assert.Equal("plc-line1\0PLC1\0", Encoding.ASCII.GetString(entry.arrData, 0, 15));
        }

        [Fact]
        public void FileSystemEntry_ReadsTimesSizeAndNamesAtTheirOffsets()
        {
            byte[] block = new byte[Marshal.SizeOf<ST_FileSystemEntry>()];
            // The 64-bit time sits raw at offset 8, and the file size is split into high 1 at 32
            // and low 5 at 36.
            BitConverter.GetBytes(133000000000000000L).CopyTo(block, 8);
            Put(block, 32, 1);
            Put(block, 36, 5);
            // The two name fields start 260 bytes apart, at 48 and 308.
            Put(block, 48, "Recipes.csv");
            Put(block, 308, "RECIPES.CSV");

            var entry = Read<ST_FileSystemEntry>(block);

            Assert.Equal(133000000000000000L, entry.creationTime);
            // Recombines the halves: 1 shifted left by 32 plus 5 gives 4294967301.
            Assert.Equal(4294967301L, ((long)entry.nFileSizeHigh << 32) | entry.nFileSizeLow);
            Assert.Equal("Recipes.csv", entry.sFileName);
            Assert.Equal("RECIPES.CSV", entry.sAlternateFileName);
        }

        [Fact]
        public void IPAdapterInfo_ReadsTypeAsEnumAndAddressAtItsOffset()
        {
            // The name starts at offset 1 and the type at 409, which is not a multiple of four, so
            // fields are packed without alignment padding.
            byte[] block = new byte[519];
            Put(block, 1, "eth0");
            // Six address bytes go in at 397; the field reads eight, so the last two stay zero.
            new byte[] { 0x00, 0x1B, 0xC5, 0, 0, 1 }.CopyTo(block, 397);
            // Code 6 is what the test asserts reads back as MIB_IF_TYPE_ETHERNET.
            Put(block, 409, 6);
            Put(block, 413, "127.0.0.1");
            Put(block, 429, "255.0.0.0");

            Assert.Equal(519, Marshal.SizeOf<ST_IPAdapterInfo>());
            var info = Read<ST_IPAdapterInfo>(block);

            Assert.Equal("eth0", info.sAdapterName);
            Assert.Equal(new byte[] { 0x00, 0x1B, 0xC5, 0, 0, 1, 0, 0 }, info.physAddr.b);
            Assert.Equal(E_MIB_IF_Type.MIB_IF_TYPE_ETHERNET, info.eType);
            Assert.Equal("127.0.0.1", info.sIpAddr);
            Assert.Equal("255.0.0.0", info.sSubNet);
        }

        [Fact]
        public void IP_ADAPTER_INFO_Is640BytesWithAddressListsAt428And468()
        {
            // The address lists are 40 bytes each at 428 and 468, and their strings start four
            // bytes in, at 432 and 472. Lease expiry fills the last four bytes, at 636.
            byte[] block = new byte[640];
            new byte[] { 0x00, 0x1B, 0xC5, 0, 0, 1 }.CopyTo(block, 404);
            Put(block, 432, "127.0.0.1");
            Put(block, 472, "127.0.0.254");
            Put(block, 636, 1700000000);

            Assert.Equal(40, Marshal.SizeOf<ST_IP_ADDR_STRING>());
            Assert.Equal(640, Marshal.SizeOf<ST_IP_ADAPTER_INFO>());
            var info = Read<ST_IP_ADAPTER_INFO>(block);

            Assert.Equal(new byte[] { 0x00, 0x1B, 0xC5, 0, 0, 1, 0, 0 }, info.arrAddr);
            Assert.Equal("127.0.0.1", info.stIpAddrList.sIpAddr);
            Assert.Equal("127.0.0.254", info.stGatewayList.sIpAddr);
            Assert.Equal(1700000000, info.tLeaseExp);
        }

        [Fact]
        public void TimeZoneInformation_Is108BytesWithDatesRightAfterNames()
        {
            // The standard name starts at 4, the standard date's wMonth and wHour land at 38 and
            // 44, the daylight date's wHour at 96 and daylightBias at 104.
            byte[] block = new byte[108];
            Put(block, 4, "W. Europe Standard Time");
            PutUShort(block, 38, 10);
            PutUShort(block, 44, 3);
            PutUShort(block, 96, 2);
            Put(block, 104, -60);

            Assert.Equal(108, Marshal.SizeOf<ST_TimeZoneInformation>());
            var zone = Read<ST_TimeZoneInformation>(block);

            Assert.Equal("W. Europe Standard Time", zone.standardName);
            Assert.Equal(10, zone.standardDate.wMonth);
            Assert.Equal(3, zone.standardDate.wHour);
            Assert.Equal(2, zone.daylightDate.wHour);
            Assert.Equal(-60, zone.daylightBias);
        }
    }
}
