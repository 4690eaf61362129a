/*
 * Exercises the shared memory, SD card recognition, CRC and exdevice file classes against a
 * temporary drive folder that the constructor builds. Drive E is marked exFAT and holds an
 * exdevice.txt with a device number and two id=version year lines; drive F is FAT32 and has no
 * such file; drive G does not exist. Dispose removes the folder after each test.
 */
using System;
using System.IO;
using System.Text;
using NaviStudioCommon.CommonClass;
using Xunit;

namespace NaviStudioCommon.Tests
{
    // These classes run on the stand-ins in stubs/: drive X is the folder X under the folder that
    // NAVISTUDIO_DRIVES names. The CRC is one per process, so every Crc test is in this class.
    public class NativeTests : IDisposable
    {
        private readonly string _strDrives;

        public NativeTests()
        {
            // A new GUID folder for each test instance keeps one test's files from reaching
            // another test.
            _strDrives = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(_strDrives + "/E");
            Directory.CreateDirectory(_strDrives + "/F");
            File.WriteAllText(_strDrives + "/E/filesystem", "exFAT\n");
            File.WriteAllText(_strDrives + "/F/filesystem", "FAT32\n");
            File.WriteAllText(_strDrives + "/E/exdevice.txt", "DEVICENO=0012345\n10000001=50331648 2013\n20000002=7 2014\n");
            // The variable is process-wide and is replaced by each test instance before the
            // classes under test read it.
            Environment.SetEnvironmentVariable("NAVISTUDIO_DRIVES", _strDrives);
        }

        public void Dispose()
        {
            Directory.Delete(_strDrives, true);
        }

        [Fact]
        public void SharedMemoryKeepsNickNameAndCardInformation()
        {
            SharedMemory memory = SharedMemory.Instance();
            // Both Create calls return 0 on success, and each is released in finally, so a failed
            // assert still releases the memory.
            Assert.Equal(0, memory.CreateMemoryNickName());
            Assert.Equal(0, memory.CreateMemorySDInfo());
            try
            {
                // Before any SetActiveSDCard call, the active card reads as 'a'.
                Assert.Equal('a', memory.GetActiveSDCard());
                Assert.True(memory.SetNickName("Alice"));
                Assert.True(memory.SetNickName("Taro"));
                // The second name replaces the first; the name comes back padded with '\0', so
                // TrimEnd is needed.
                Assert.Equal("Taro", memory.GetNickName().TrimEnd('\0'));

                Assert.True(memory.SetSDLetters(0x04050000));
                Assert.True(memory.SetParingInfo(0x00000304));
                Assert.True(memory.SetActiveSDCard('e'));
                Assert.Equal(0x04050000u, memory.GetSDLetters());
                Assert.Equal(0x00000304u, memory.GetParingInfo());
                Assert.Equal('e', memory.GetActiveSDCard());
                Assert.True(memory.IsParingSD('e'));
                Assert.True(memory.IsParingSD('d'));
                Assert.False(memory.IsParingSD('b'));

                // Creating again clears what was stored.
                Assert.Equal(0, memory.CreateMemoryNickName());
                // A freshly created area reads as ten '\0' characters.
                Assert.Equal(new string('\0', 10), memory.GetNickName());
            }
            finally
            {
                memory.ReleaseMemoryNickName();
                memory.ReleaseMemorySDInfo();
            }
        }

        [Fact]
        public void SDXCIsARemovableExFATDrive()
        {
            Assert.True(SDRecognizer.IsSDXC("E"));
            // F exists but is FAT32, and G has no folder at all; both give false.
            Assert.False(SDRecognizer.IsSDXC("F"));
            Assert.False(SDRecognizer.IsSDXC("G"));

            StringBuilder sFileSystem = new StringBuilder();
            Assert.True(SDRecognizer.GetVolumeInfo("F", sFileSystem));
            // The file system name comes back without the newline that ends the filesystem file.
            Assert.Equal("FAT32", sFileSystem.ToString());
            Assert.False(SDRecognizer.GetVolumeInfo("G", new StringBuilder()));
            Assert.Equal(3u, SDRecognizer.LastError);
        }

        [Fact]
        public void CrcOfBytesAndOfAFile()
        {
            byte[] data = Encoding.ASCII.GetBytes("123456789");
            Crc crc = new Crc();
            Assert.Equal(0x29B1, crc.CalcCrc(data, 9));
            // CalcCrc both returns the value and keeps it for GetCrcValue.
            Assert.Equal(0x29B1, crc.GetCrcValue());
            Assert.Equal(0u, crc.GetErrorCode());

            string strFile = _strDrives + "/data.bin";
            File.WriteAllBytes(strFile, data);
            crc = new Crc();
            crc.CalcAll(strFile);
            // The file gives the same 0x29B1 as the nine bytes in memory, so CalcAll and CalcCrc
            // agree on the same data.
            Assert.Equal(0x29B1, crc.GetCrcValue());
            Assert.Equal(0u, crc.GetErrorCode());
        }

        [Fact]
        public void CrcErrorCodes()
        {
            Crc crc = new Crc();
            // Each failure makes CalcCrc return 0 and leaves its own code: 1 for null data and 2
            // for a zero length.
            Assert.Equal(0, crc.CalcCrc(null, 9));
            Assert.Equal(1u, crc.GetErrorCode());
            Assert.Equal(0, crc.CalcCrc(new byte[1], 0));
            Assert.Equal(2u, crc.GetErrorCode());
            crc.CalcAll(_strDrives + "/missing.bin");
            Assert.Equal(3u, crc.GetErrorCode());
            // A file that cannot be found leaves code 3 and a CRC of 0xFFFF, not 0.
            Assert.Equal(0xFFFF, crc.GetCrcValue());
        }

        [Fact]
        public void ExDeviceFileGivesTheCardValues()
        {
            ExDeviceFile cExDeviceFile = new ExDeviceFile('E');
            Assert.True(cExDeviceFile.IsRead);
            Assert.Equal(50331648u, cExDeviceFile.GetVersion(StaticCommon.DEVICE_INFO_ID_CSPROGRAM));
            Assert.Equal(2013, cExDeviceFile.GetYear(StaticCommon.DEVICE_INFO_ID_CSPROGRAM));
            Assert.Equal(2014, cExDeviceFile.GetYear(StaticCommon.DEVICE_INFO_ID_HUDMAP));
            Assert.Equal("0012345", cExDeviceFile.GetExDeviceNo());
            // An id with no line in the file gives the undefined constants: the uint one for the
            // version and the ushort one for the year.
            Assert.Equal(StaticCommon.DDEVICE_INFO_ID_UNDEFINED, cExDeviceFile.GetVersion(StaticCommon.DEVICE_INFO_ID_HUDROGRAM));
            Assert.Equal(StaticCommon.DDEVICE_INFO_ID_UNDEFINED_USHORT, cExDeviceFile.GetYear(StaticCommon.DEVICE_INFO_ID_HUDROGRAM));

            cExDeviceFile = new ExDeviceFile('F');
            // F has no exdevice.txt, so nothing is read, and the device number is an empty string,
            // not null.
            Assert.False(cExDeviceFile.IsRead);
            Assert.Equal("", cExDeviceFile.GetExDeviceNo());
        }
    }
}
