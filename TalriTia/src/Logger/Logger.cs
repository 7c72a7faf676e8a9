/*
 * Gives the program one shared logger: Info, Warn and Error push level-tagged lines onto the
 * shared LogQueue, and constructing the logger starts a thread that runs LogSender.SendLog.
 * SendTelegram and SendAlert post JSON messages through SoaCall to the log URL from Config without
 * waiting for the reply, and they report synchronous failures back into the same queue.
 */
using Newtonsoft.Json;
using System;
using System.Threading;
using System.Threading.Tasks;

using NLog;
using TalriTia.Global;
using TalriTia.Utils;
using TalriTia.RestAPI;

namespace TalriTia.Logger
{
    public class Logger
    {
        /// <summary>
        /// ExecutionAndPublication lets only one thread run the factory, so concurrent first reads
        /// of Instance still create a single Logger and start a single sender thread.
        /// </summary>
        private static readonly Lazy<Logger> lazy = new Lazy<Logger>(() => new Logger(), LazyThreadSafetyMode.ExecutionAndPublication);

        NLog.Logger nLogger = NLog.LogManager.GetCurrentClassLogger();

        private LogQueue logQueue;
        private LogSender logSender;

        public static Logger Instance
        {
            get
            {
                return lazy.Value;
            }
        }

        public Logger()
        {
            logQueue = LogQueue.Instance;
            logSender = LogSender.Instance;

            // Every constructor call starts its own thread, and the constructor is public, so
            // creating a Logger outside Instance adds another sender thread. The thread is not
            // marked as background, so it counts as a foreground thread at process shutdown.
            Thread thr = new Thread(() => logSender.SendLog());
            thr.Start();
            
        }

        public void Info(string data)
        {
            // The three level methods only enqueue and return; they never write the line out
            // themselves.
            logQueue.WriteLine(LogLevel.INFO, data);
        }

        public void Warn(string data)
        {
            logQueue.WriteLine(LogLevel.WARN, data);
        }

        public void Error(string data)
        {
            logQueue.WriteLine(LogLevel.ERROR, data);
        }

        public void SendTelegram(int receiverIdx, string eventServer, string msg, int msgGroupIdx, int msgLevelIdx)
        {
            try
            {
                // A null or empty message is dropped without any log entry.
                if( !String.IsNullOrEmpty(msg))
                {
                    TelSendArgs param = new TelSendArgs
                    {
                        ReceiverIDX = receiverIdx,
                        EventServer = eventServer,
                        MSG = msg,
                        MSGGroupIDX = msgGroupIdx,
                        MSGLevelIDX = msgLevelIdx
                    };

                    SoaCall callop = new SoaCall();
                    Task<string> task = callop.WebApiCall(Config.Instance.logUrl, RequestType.POST, "/api/Telegram/SendMSGTestNotHMAC", JsonConvert.SerializeObject(param), Config.Instance.accessKey, Config.Instance.secureKey, 0);
                    // Neither the call's task nor the Task.Run wrapper is awaited, so the method
                    // returns before the request finishes, and the catch below sees only
                    // exceptions thrown before WebApiCall hands back its task.
                    Task.Run(() => task);
                } 
            }
            catch(Exception e)
            {
                logQueue.WriteLine(LogLevel.ERROR, e.Message);
            }
            
        }

        public void SendAlert(string msg)
        {
            try
            {
                if (!String.IsNullOrEmpty(msg))
                {

                    TelSendAlert param = new TelSendAlert
                    {
                        DeviceInfo = new DeviceInfo
                        {
                            LocalSystemDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff"),
                            SerialNo = Config.Instance.authInfo.SerialNo,
                            SubSerialNo = Config.Instance.authInfo.SubSerialNo,
                            ExternalIp = Config.Instance.authInfo.ExternalIp,
                            InternalIp = Config.Instance.authInfo.InternalIp,
                            MacAddress = Config.Instance.authInfo.MacAddress,
                            HostName = Common.GetMachineName()
                        },

                        Message = msg

                    };

                    SoaCall callop = new SoaCall();
                    Task<string> task = callop.WebApiCall(Config.Instance.logUrl, RequestType.POST, "/api/Telegram/SendAlert", JsonConvert.SerializeObject(param), Config.Instance.accessKey, Config.Instance.secureKey, 0);
                    Task.Run(() => task);
                }
            }
            catch (Exception e)
            {
                // Only the exception message is queued, without its stack trace.
                logQueue.WriteLine(LogLevel.ERROR, e.Message);
            }
            
        }
    }
}
