/*
 * Opens the store information tab and checks its log box: it reports login success and shows the
 * database settings as JSON with the storage endpoint and keys left out. The loaded configuration
 * still holds the access key afterwards, so the blanking touches only the displayed copy.
 */
using DMTool.Tools;
using System.Windows.Forms;
using TalriTia.Global;
using Xunit;

namespace DMTool.Tests
{
    public class StoreInfoTests
    {
        private readonly DMToolFixture dm = DMToolFixture.Instance;

        [Fact]
        public void ShowsDatabaseSettingsWithStorageEndpointAndKeysBlanked()
        {
            string text = dm.Ui(() => DMToolFixture.Field<TextBox>(dm.Open<UcStoreInfo>(), "txtLogViewer").Text);

            Assert.Contains("config.IsLoginSuccess : True", text);
            Assert.Contains("\"DbName\": \"joymdb\"", text);
            Assert.Contains("\"ObjectStorageBucketName\": \"mirimex\"", text);
            Assert.Contains("\"ObjectAccessKey\": \"\"", text);
            Assert.DoesNotContain("sample-store-access-key", text);
            Assert.DoesNotContain("sample-store-secret-key", text);
            Assert.DoesNotContain(Config.Instance.databaseInfo.ObjectStorageConfig.ObjectEndPoint, text);
            Assert.Equal("sample-store-access-key", Config.Instance.databaseInfo.ObjectStorageConfig.ObjectAccessKey);
        }
    }
}
