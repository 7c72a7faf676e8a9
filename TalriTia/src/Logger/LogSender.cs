/*
 * Sends logs in an endless loop: it takes the next line from the shared LogQueue, wraps it with
 * the app name and guid from Config, and posts it as signed JSON through SoaCall, one line at a
 * time in queue order.
 */
using Newtonsoft.Json;
using System;
using TalriTia.Global;
using TalriTia.RestAPI;

namespace TalriTia.Logger
{
    /// <summary>
    /// 로그 큐를 비우며 한 줄씩 logUrl + logAction 으로 보낸다
    /// </summary>
    public class LogSender
    {
        private static readonly Lazy<LogSender> lazy = new Lazy<LogSender>(() => new LogSender());
        public static LogSender Instance { get { return lazy.Value; } }

        /// <summary>
        /// Logger 가 시작한 스레드에서 끝없이 돈다. 보내지 못한 줄은 버린다.
        /// </summary>
        public void SendLog()
        {
            // A single SoaCall is reused; it holds no state between calls.
            SoaCall soaCall = new SoaCall();
            while (true)
            {
                // Blocks while the queue is empty, so the loop waits without spinning.
                Tuple<LogLevel, DateTime, string> line = LogQueue.Instance.Take();
                try
                {
                    // Config is read for each line, so a new logUrl or new keys apply from the
                    // next line on.
                    Config config = Config.Instance;
                    var item = new
                    {
                        AppName = config.appName,
                        Guid = config.guid,
                        LogLevel = line.Item1.ToString(),
                        LogDate = line.Item2.ToString("yyyy-MM-dd HH:mm:ss.fff"),
                        Message = line.Item3
                    };
                    // Waits for each post, with a 10-second limit, before taking the next line.
                    soaCall.WebApiCall(config.logUrl, RequestType.POST, config.logAction, JsonConvert.SerializeObject(item), config.accessKey, config.secureKey, 10).GetAwaiter().GetResult();
                }
                catch (Exception)
                {
                }
            }
        }
    }
}
