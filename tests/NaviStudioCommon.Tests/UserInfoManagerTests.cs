/*
 * Checks how UserInfoManager reads the user list file: Load writes a "Version:3.0" header and the
 * given comma-separated records, then Initialize parses them. In the newer form a record holds the
 * nick name, devicenum=N, activedevice=index, N device numbers, data path, application code, user
 * agent, serial key and device name, then longitude, latitude, map version and map year. The tests
 * cover lookups, login marking, unreadable fields and the older record form.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Xunit;

namespace NaviStudioCommon.Tests
{
    // The user list lives under StaticCommon.NaviInfoFullPath, which every test here points at
    // its own temporary folder.
    public class UserInfoManagerTests : IDisposable
    {
        private readonly string _strFolder;
        private readonly string _strFile;

        public UserInfoManagerTests()
        {
            _strFolder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(_strFolder);
            StaticCommon.NaviInfoFullPath = _strFolder + "/";
            _strFile = _strFolder + "/UserList.info";
        }

        public void Dispose()
        {
            Directory.Delete(_strFolder, true);
        }

        private UserInfoManager Load(params string[] records)
        {
            // Every record ends with a newline, the last one included.
            File.WriteAllText(_strFile, "Version:3.0\n" + string.Join("\n", records) + "\n");
            return UserInfoManager.Initialize();
        }

        [Fact]
        public void UserListReadsBackWhatWriteFileWrites()
        {
            UserInfoManager manager = Load(
                "Taro,devicenum=2,activedevice=1,0012345,0067890, ,3,NaviStudio5/Navin5TK,SER1,005:0A0099,1350000,350000,20130401,2013,",
                "Hanako,devicenum=1,activedevice=0,0011111,D1,4,UA2,SER2,017:720099,1,2,3,4,");

            Assert.Equal(2, manager.GetUserCount());
            UserInfo cUserInfo = null;
            // A null nick name together with a device number finds the user by device; 0067890 is
            // Taro's second device.
            Assert.True(manager.GetUserInfo(null, "0067890", ref cUserInfo));
            Assert.Equal("Taro", cUserInfo.strNickName);
            Assert.Equal(2, cUserInfo.iDeviceNoCount);
            Assert.Equal(1, cUserInfo.iActiveDeviceNo);
            Assert.Equal(new object[] { "0012345", "0067890" }, cUserInfo.strDeviceNo.ToArray());
            // A data path field holding one space reads back as an empty string.
            Assert.Equal("", cUserInfo.strDataPath);
            Assert.Equal(3u, cUserInfo.uiaplcode);
            Assert.Equal("NaviStudio5/Navin5TK", cUserInfo.strUserAgent);
            Assert.Equal("SER1", cUserInfo.strSerial_key);
            Assert.Equal("005:0A0099", cUserInfo.strdevice_name);
            Assert.Equal(1350000u, cUserInfo.uiLongitude);
            Assert.Equal(350000u, cUserInfo.uiLatitude);
            Assert.Equal(20130401u, cUserInfo.uiMapVersion);
            Assert.Equal(2013u, cUserInfo.uiMapYear);

            Assert.Equal("Hanako", manager.GetNickName("0011111"));
            Assert.Null(manager.GetNickName("0099999"));
            Assert.Equal(1, manager.GetUserID("Hanako"));
            Assert.Equal(-1, manager.GetUserID("Jiro"));
            Assert.Equal("D1", manager.GetUserInfoByID(1).strDataPath);

            // Taro's active device index 1 points at 0067890, so that number counts as logged in;
            // 0012345, at index 0, does not.
            Assert.True(manager.CheckLogInUser("0067890"));
            // cUserInfo follows each CheckLogInUser call, so GetUserInfo handed back the stored
            // object itself and not a copy.
            Assert.True(cUserInfo.isLoginUser);
            Assert.False(manager.CheckLogInUser("0012345"));
            Assert.False(cUserInfo.isLoginUser);

            PairingInfo cPairingInfo = null;
            manager.SetNaviInfo("Taro", ref cPairingInfo);
            Assert.Equal(1350000u, cPairingInfo.uiLongitude);
            Assert.Equal(350000u, cPairingInfo.uiLatitude);
            Assert.Equal(20130401u, cPairingInfo.uiMapVersion);
            // The record's map year, 2013, arrives in the pairing info as uiVICSYear.
            Assert.Equal(2013u, cPairingInfo.uiVICSYear);
        }

        [Fact]
        public void NoFileGivesNoUsers()
        {
            // When the fresh folder has no UserList.info, the list is left empty and nothing
            // throws.
            Assert.Equal(0, UserInfoManager.Initialize().GetUserCount());
        }

        [Fact]
        public void RecordsThatCannotBeReadAreLeftOutOrDropTheFile()
        {
            // Too few fields: the record is skipped; a number that is no number reads as 0.
            UserInfoManager manager = Load(
                "Short,devicenum=1,activedevice=0,0011111,D1,4,UA2,",
                "Odd,devicenum=1,activedevice=0,0022222,D2,5,UA3,SER3,DEV3,x,2,3,4,");
            // Short stops after its user agent and is dropped; Odd stays, and its longitude "x" is
            // read as 0 by GetUIntFromString.
            Assert.Equal(1, manager.GetUserCount());
            Assert.Equal(0u, manager.GetUserInfoByID(0).uiLongitude);

            // An active device outside the device list throws, and the list stays usable.
            manager = Load("Lost,devicenum=1,activedevice=5,0011111,D1,4,UA2,SER2,DEV2,1,2,3,4,");
            Assert.Throws<ArgumentOutOfRangeException>(() => manager.CheckLogInUser("0011111"));
            // Task.Run with Wait(10000) turns a blocked UpdateUserInfo into a failed assert
            // instead of a test that hangs.
            Assert.True(Task.Run(() => manager.UpdateUserInfo(new UserInfo())).Wait(10000));

            // A device count that is no number stops the whole read and deletes the file.
            Assert.Throws<FormatException>(() => Load("Bad,devicenum=x,activedevice=0,0011111,D1,4,UA,S,D,1,2,3,4,"));
            // Load wrote the file, so its absence after the throw shows that the read removed it.
            Assert.False(File.Exists(_strFile));
        }

        [Fact]
        public void OldFormatRecordHasOneDeviceAndNoPairingValues()
        {
            // Without a devicenum field the count is taken as one, and the record ends after the
            // device name.
            UserInfoManager manager = Load("Old,activedevice=0,0033333,D3,6,UA4,SER4,009:9C0018,");

            UserInfo cUserInfo = manager.GetUserInfoByID(0);
            Assert.Equal("Old", cUserInfo.strNickName);
            Assert.Equal(1, cUserInfo.iDeviceNoCount);
            Assert.Equal("0033333", cUserInfo.strDeviceNo[0]);
            // A single device whose name is on the no-data-link list gets no data path.
            Assert.Null(cUserInfo.strDataPath);
            Assert.Equal(6u, cUserInfo.uiaplcode);
            // The map version stays 0 because this form holds no pairing values.
            Assert.Equal(0u, cUserInfo.uiMapVersion);
        }

        [Fact]
        public void GetItemFromStringCountsFieldsFromOne()
        {
            UserInfoManager manager = UserInfoManager.Initialize();
            string strItem = null;

            // Fields count from 1: in "a,b,,c," field 1 is a, field 2 is b and the empty field 3
            // gives an empty string.
            Assert.True(manager.GetItemFromString("a,b,,c,", 1, ref strItem, ","));
            Assert.Equal("a", strItem);
            Assert.True(manager.GetItemFromString("a,b,,c,", 2, ref strItem, ","));
            Assert.Equal("b", strItem);
            Assert.True(manager.GetItemFromString("a,b,,c,", 3, ref strItem, ","));
            Assert.Equal("", strItem);
            // The trailing comma does not open a fifth field, so asking for field 5 fails and sets
            // the output to null.
            Assert.False(manager.GetItemFromString("a,b,,c,", 5, ref strItem, ","));
            Assert.Null(strItem);
        }
    }
}
