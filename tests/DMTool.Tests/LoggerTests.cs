/*
 * Sends log lines, telegrams and alerts through the shared logger and confirms what the receiving
 * service recorded by reading the JSON lines file it writes in the stubs folder. Each test tags
 * its messages with a fresh GUID, so entries from other tests or earlier runs in the same file
 * cannot match.
 */
using Newtonsoft.Json.Linq;
using System;
using System.IO;
using System.Linq;
using System.Threading;
using TalriTia.Logger;
using Xunit;

namespace DMTool.Tests
{
    public class LoggerTests
    {
        private readonly DMToolFixture dm = DMToolFixture.Instance;

        /// <summary>
        /// What the center stand-in has received on path, waiting until match holds for one of them.
        /// </summary>
        private static JObject[] Received(string path, Func<JObject, bool> match)
        {
            string file = Path.Combine(DMToolFixture.StubsDir, "received.jsonl");
            // Polls up to 200 times, 100 ms apart, about 20 seconds in all, because entries may be
            // written after the call returns; every body on the path is returned so callers can
            // also check what else arrived.
            for (int i = 0; i < 200; i++)
            {
                JObject[] lines = File.Exists(file)
                    ? File.ReadAllLines(file).Select(JObject.Parse).Where(x => (string)x["path"] == path).Select(x => (JObject)x["body"]).ToArray()
                    : new JObject[0];
                if (lines.Any(match))
                    return lines;
                Thread.Sleep(100);
            }
            throw new Exception($"nothing matching reached {path}");
        }

        [Fact]
        public void LogLinesReachTheCenter()
        {
            string marker = Guid.NewGuid().ToString();
            Logger.Instance.Warn(marker);

            JObject line = Received("/api/Log", x => (string)x["Message"] == marker).Single(x => (string)x["Message"] == marker);
            Assert.Equal("WARN", (string)line["LogLevel"]);
        }

        [Fact]
        public void TelegramAndAlertReachTheCenterButEmptyMessagesDoNot()
        {
            string telegram = Guid.NewGuid().ToString();
            string alert = Guid.NewGuid().ToString();
            // The empty telegram and alert are sent before the tagged ones, so once those are
            // found the empty ones have had their chance to arrive and their absence is
            // meaningful.
            Logger.Instance.SendTelegram(7, "DMTool", "", 1, 2);
            Logger.Instance.SendAlert("");
            Logger.Instance.SendTelegram(7, "DMTool", telegram, 1, 2);
            Logger.Instance.SendAlert(alert);

            JObject[] telegrams = Received("/api/Telegram/SendMSGTestNotHMAC", x => (string)x["MSG"] == telegram);
            JObject sent = telegrams.Single(x => (string)x["MSG"] == telegram);
            // The first and last numeric arguments are expected in ReceiverIDX and MSGLevelIDX.
            Assert.Equal(7, (int)sent["ReceiverIDX"]);
            Assert.Equal(2, (int)sent["MSGLevelIDX"]);
            Assert.DoesNotContain(telegrams, x => (string)x["MSG"] == "");

            JObject[] alerts = Received("/api/Telegram/SendAlert", x => (string)x["Message"] == alert);
            Assert.Equal("SN-0001", (string)alerts.Single(x => (string)x["Message"] == alert)["DeviceInfo"]["SerialNo"]);
            Assert.DoesNotContain(alerts, x => (string)x["Message"] == "");
        }
    }
}
