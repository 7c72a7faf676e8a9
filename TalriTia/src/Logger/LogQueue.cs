using System;
using System.Collections.Concurrent;

namespace TalriTia.Logger
{
    public enum LogLevel
    {
        INFO,
        WARN,
        ERROR,
        Information = INFO,
        Warning = WARN,
        Error = ERROR
    }

    /// <summary>
    /// Logger 가 쌓고 LogSender 가 꺼내 보내는 로그 큐
    /// </summary>
    public class LogQueue
    {
        private static readonly Lazy<LogQueue> lazy = new Lazy<LogQueue>(() => new LogQueue());
        public static LogQueue Instance { get { return lazy.Value; } }

        private readonly BlockingCollection<Tuple<LogLevel, DateTime, string>> queue = new BlockingCollection<Tuple<LogLevel, DateTime, string>>();

        public void WriteLine(LogLevel logLevel, string data)
        {
            queue.Add(new Tuple<LogLevel, DateTime, string>(logLevel, DateTime.Now, data));
        }

        /// <summary>
        /// 다음 로그를 꺼낸다, 없으면 들어올 때까지 대기
        /// </summary>
        public Tuple<LogLevel, DateTime, string> Take()
        {
            return queue.Take();
        }
    }
}
