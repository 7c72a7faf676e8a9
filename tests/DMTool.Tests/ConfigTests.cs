/*
 * Runs xUnit tests on the shared Config singleton after the fixture's startup authentication,
 * making each LoadConfigFromWebApi call through dm.Ui. Tests that change shared settings, or turn
 * the center's auth answers off with SetCenterDown, undo this in finally: they reset fields and
 * re-authenticate with the saved settings. That way later tests see the startup state whatever
 * order they run in.
 */
using System;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;
using TalriTia.Global;
using Xunit;

namespace DMTool.Tests
{
    public class ConfigTests
    {
        /// <summary>
        /// Both are process-wide singletons, so a change one test makes is seen by every other test
        /// unless it is undone.
        /// </summary>
        private readonly DMToolFixture dm = DMToolFixture.Instance;
        private readonly Config config = Config.Instance;

        private static AuthRequest UnknownStore()
        {
            // An ID and serial the center does not know, so it refuses with ResultCode -1.
            return new AuthRequest { ID = "nobody", PW = "", KioskInfo = new DeviceInfo { SerialNo = "SN-9999", SubSerialNo = "" } };
        }

        [Fact]
        public void StartAuthenticationSavesTheStoreSettings()
        {
            Assert.True(dm.StartAuth.header.IsSuccessful);
            // Startup authentication returns code 0, raises exactly one config change and parses
            // "PC방" to alsaNex.
            Assert.Equal(0, dm.StartAuth.header.ResultCode);
            Assert.True(config.IsLoginSuccess);
            Assert.Equal(1, dm.StartConfigChanged);
            Assert.Equal(StoreType.alsaNex, config.storeType);
            Assert.Equal("joymdb", config.databaseInfo.DbName);
            Assert.Equal("1", config.authInfo.IsMainDb);

            string saved = File.ReadAllText(dm.ConfigPath);
            Assert.Contains("StoreName=\"샘플 PC방\"", saved);
            Assert.Contains("StoreType=\"PC방\"", saved);
            // The database info is stored as JSON inside an XML attribute, hence the escaped
            // quotes.
            Assert.Contains("&quot;DbName&quot;:&quot;joymdb&quot;", saved);
        }

        /// <summary>
        /// Only a test's own call makes the center stand-in's auth paths answer with no body, as a
        /// center that can't be reached.
        /// </summary>
        private static void SetCenterDown(bool down)
        {
            // Uses the unsigned overload and blocks until done. ToLower turns "True" into JSON's
            // true, giving a body like {"down":true}.
            new TalriTia.RestAPI.SoaCall().WebApiCall("http://localhost:8081", TalriTia.RestAPI.RequestType.POST, "/stub/SetDown", $"{{\"down\":{down.ToString().ToLower()}}}").Wait();
        }

        [Fact]
        public async Task RejectedStoreFailsAndADownCenterFallsBackToSavedSettingsOrStopsWithoutThem()
        {
            // finally brings the center back and re-authenticates even when an assertion fails.
            try
            {
                // the center's refusal (no body) stands, though a store type is saved
                AuthResponse rejected = await dm.Ui(() => config.LoadConfigFromWebApi(UnknownStore()));
                Assert.False(rejected.header.IsSuccessful);
                Assert.Equal(-1, rejected.header.ResultCode);
                Assert.Equal("등록되지 않은 매장입니다.", rejected.header.ResultMsg);
                Assert.False(config.IsLoginSuccess);

                // With the center down and no saved store type, the load fails with -88 and login
                // stays off.
                SetCenterDown(true);
                config.configSection.StoreInfo.StoreType = "";
                AuthResponse none = await dm.Ui(() => config.LoadConfigFromWebApi());
                Assert.False(none.header.IsSuccessful);
                Assert.Equal(-88, none.header.ResultCode);
                Assert.False(config.IsLoginSuccess);

                // With the center down but a store type saved, self-authentication succeeds with
                // code 20 and the saved store name.
                config.configSection.StoreInfo.StoreType = "PC방";
                AuthResponse self = await dm.Ui(() => config.LoadConfigFromWebApi());
                Assert.True(self.header.IsSuccessful);
                Assert.Equal(20, self.header.ResultCode);
                Assert.Equal("샘플 PC방", self.body.StoreInfo.StoreName);
                Assert.True(config.IsLoginSuccess);
            }
            finally
            {
                SetCenterDown(false);
                await dm.Ui(() => config.LoadConfigFromWebApi());
            }
            // Checked after finally, so this confirms the normal authentication is back.
            Assert.True(config.IsLoginSuccess);
            Assert.Equal("PC방", config.configSection.StoreInfo.StoreType);
        }

        [Fact]
        public async Task AgentAuthenticationSendsTheCallersNewPasswordOverTheSavedOne()
        {
            try
            {
                config.configSection.StoreInfo.UserPw = "old";
                // The saved password is "old" and the caller passes "new"; the assertion shows the
                // caller's value wins and is written back.
                AuthResponse auth = await dm.Ui(() => config.LoadConfigFromWebApi(new AuthRequest { ID = "sample01", PW = "new", KioskInfo = new DeviceInfo { SerialNo = "SN-0001", SubSerialNo = "SUB-0001" } }, "DMTool"));
                Assert.True(auth.header.IsSuccessful);
                Assert.Equal("new", config.configSection.StoreInfo.UserPw);
            }
            finally
            {
                // Both are reset to empty before re-authenticating.
                config.configSection.StoreInfo.UserPw = "";
                config.configSection.StoreInfo.SystemType = "";
                await dm.Ui(() => config.LoadConfigFromWebApi());
            }
        }

        [Fact]
        public async Task UserLoginChecksThePassword()
        {
            try
            {
                AuthResponse right = await dm.Ui(() => config.LoadConfigFromWebApi(new UserLoginRequest { ID = "sample01", PW = "pass1234" }));
                Assert.True(right.header.IsSuccessful);
                Assert.True(config.IsLoginSuccess);
                Assert.Equal("SN-0001", right.body.AuthInfo.SerialNo);

                // A wrong password turns IsLoginSuccess off, so a failed login clears an earlier
                // success.
                AuthResponse wrong = await dm.Ui(() => config.LoadConfigFromWebApi(new UserLoginRequest { ID = "sample01", PW = "wrong" }));
                Assert.False(wrong.header.IsSuccessful);
                Assert.False(config.IsLoginSuccess);
            }
            finally
            {
                // Agent authentication with the saved settings restores the login state.
                await dm.Ui(() => config.LoadConfigFromWebApi());
            }
        }

        [Fact]
        public void SettingsFollowTheDatabaseNameAndStoreType()
        {
            // Private, so it is reached by reflection; it takes the Korean store-type text.
            MethodInfo setStoreType = typeof(Config).GetMethod("SetStoreTypeEnum", BindingFlags.Instance | BindingFlags.NonPublic);
            try
            {
                // Each tuple holds a database name, its search pattern, a store-type text and the
                // suffix that AppName4System adds to appName.
                foreach (var c in new[] { ("joymdb", "JMD*.*BAK", "PC방", "4jm"), ("kmachine", "KMD*.*BAK", "노래방", "4km"), ("imachine", "IMD*.*BAK", "아이머신", "4im"), ("mmachine", "MMD*.*BAK", "멀티머신", "4mm") })
                {
                    config.databaseInfo.DbName = c.Item1;
                    Assert.Equal(c.Item2, config.GetSearchPattern());

                    setStoreType.Invoke(config, new object[] { c.Item3 });
                    Assert.Equal(c.Item1, config.GetInitialCatalog(config.storeType));
                    Assert.Equal(config.appName + c.Item4, config.AppName4System);
                }

                // An unknown database name gives an empty search pattern.
                config.databaseInfo.DbName = "other";
                Assert.Equal("", config.GetSearchPattern());
                // A gift-card kiosk store gives no initial catalog and a bare appName, while
                // StoreType.none always maps to master.
                setStoreType.Invoke(config, new object[] { "상품권판매기" });
                Assert.Equal("", config.GetInitialCatalog(config.storeType));
                Assert.Equal(config.appName, config.AppName4System);
                Assert.Equal("master", config.GetInitialCatalog(StoreType.none));
                // An unrecognized type text leaves a store type for which GetInitialCatalog throws
                // ArgumentOutOfRangeException.
                setStoreType.Invoke(config, new object[] { "카페" });
                Assert.Throws<ArgumentOutOfRangeException>(() => config.GetInitialCatalog(config.storeType));

                // The backup path accepts the name in upper case.
                Assert.Equal(@"C:\Program Files (x86)\JoyMachine\sqlBack", config.GetDbBackupPath("JOYMDB"));
                Assert.Equal(@"C:\Program Files (x86)\JoyMachine\sqlData", config.GetDbRestorePath("joymdb"));
            }
            finally
            {
                // Puts back the startup database name and store type for the other tests.
                config.databaseInfo.DbName = "joymdb";
                setStoreType.Invoke(config, new object[] { "PC방" });
            }
        }

        [Fact]
        public void DbConfigAndSectionCopyAreDetached()
        {
            DatabaseInfo copy = config.GetDbConfig();
            // GetDbConfig returns a deep enough copy that changing the nested object-storage
            // settings leaves the live ones alone.
            copy.ObjectStorageConfig.ObjectSecretKey = "changed";
            Assert.Equal("sample-store-secret-key", config.databaseInfo.ObjectStorageConfig.ObjectSecretKey);

            // Copy detaches the section, so renaming the store in the copy leaves the live store
            // name as it was.
            ConfigSection section = config.configSection.Copy();
            Assert.Equal("샘플 PC방", section.StoreInfo.StoreName);
            section.StoreInfo.StoreName = "changed";
            Assert.Equal("샘플 PC방", config.configSection.StoreInfo.StoreName);
        }
    }
}
