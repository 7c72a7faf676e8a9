/*
 * Holds monitoring settings as plain properties with no logic. The dm_exec_query_stats,
 * dm_os_workers and sp_lock2 sources each carry the same four values (probe interval,
 * TableSlideMin, RemainTableCnt, WebApiIntervalModValue). The error-log and agent-log readers have
 * only a probe interval.
 */
namespace TalriTia.Global
{
    public class SqlmonConfig
    {
        public string SqlmonWebApiCallEndPointUrl { get; set; }
        public string SenderType { get; set; }

        public int dm_exec_query_stats_ProbeIntervalSec { get; set; }
        public int dm_exec_query_stats_TableSlideMin { get; set; }
        public int dm_exec_query_stats_RemainTableCnt { get; set; }
        public int dm_exec_query_stats_WebApiIntervalModValue { get; set; }

        public int dm_os_workers_ProbeIntervalSec { get; set; }
        public int dm_os_workers_TableSlideMin { get; set; }
        public int dm_os_workers_RemainTableCnt { get; set; }
        public int dm_os_workers_WebApiIntervalModValue { get; set; }

        public int sp_lock2_ProbeIntervalSec { get; set; }
        public int sp_lock2_TableSlideMin { get; set; }
        public int sp_lock2_RemainTableCnt { get; set; }
        public int sp_lock2_WebApiIntervalModValue { get; set; }

        public int sp_readerrorlog_ProbeIntervalSec { get; set; }
        public int sp_readagentlog_ProbeIntervalSec { get; set; }
    }

    public class LazyLogBaseConfig
    {
        /// <summary>
        /// Kept as text rather than a number, so it is compared as written.
        /// </summary>
        public string Version { get; set; }     // "2008", "2012", "2014", "2016", "2017", "2019"
        public string servicename { get; set; }
    }
}
