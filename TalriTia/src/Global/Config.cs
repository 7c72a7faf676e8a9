/*
 * Keeps one lazily built set of agent settings and the calls that refresh them. The constructor
 * reads the running environment from the TalriTia.dll config file before anything else, because
 * the URL and endpoint properties and the perfmon and sqlmon configs all switch on it. It then
 * loads store, auth and database info from the saved config section. LoadConfigFromWebApi posts
 * credentials and device data to an auth endpoint, copies the reply into that section and saves
 * it, and raises ConfigChangedEvent when login state, system type, store type or the main-DB flag
 * changed. The SQL and object storage helpers build their clients from the resulting databaseInfo
 * and authInfo, with credentials decrypted on each call.
 */
using TalriTia.Logger;
using TalriTia.ObjectStorage;
using TalriTia.RestAPI;
using TalriTia.Utils;
using Newtonsoft.Json;
using NetFwTypeLib;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.SqlClient;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading.Tasks;

namespace TalriTia.Global
{
    public class Config
    {
        /// <summary>
        /// ExecutionAndPublication lets only one thread run the constructor, even when several
        /// threads read Instance at the same moment. Because the value factory is a lambda, an
        /// exception thrown by the constructor is cached by Lazy, so every later read of Instance
        /// throws it again.
        /// </summary>
        private static readonly Lazy<Config> lazy = new Lazy<Config>(() => new Config(), System.Threading.LazyThreadSafetyMode.ExecutionAndPublication);
        public static Config Instance { get { return lazy.Value; } }

        /// <summary>
        /// This public field holds the persisted store section. The login methods write the
        /// server's store data into it and then call Save, and the self-auth path rebuilds its
        /// response from it.
        /// </summary>
        public ConfigSection configSection;
        private static Logger.Logger logger = Logger.Logger.Instance;

        public string appName { get; private set; }
        public Version appVersion { get; private set; }
        /// <summary>
        /// A new Guid is made each time a Config is constructed, so with the singleton it is one
        /// value per process.
        /// </summary>
        public Guid guid { get; private set; }
        public int logLevel { get; set; }

        public RunningEnvironment RunningEnvironment { get; private set; }

        public string logAction { get; private set; } = "/api/Log";

        /// <summary>
        /// The host is chosen by RunningEnvironment on port 8081. The default case returns the REAL
        /// host, so any enum value without its own case is treated as REAL. AuthUrl below uses the
        /// same three hosts.
        /// </summary>
        public string logUrl
        {
            get
            {
                switch (RunningEnvironment)
                {
                    case RunningEnvironment.DEV:
                        return "http://localhost:8081";
                    case RunningEnvironment.BETA:
                        return "http://api-dev.example:8081";
                    case RunningEnvironment.REAL:
                        return "http://api-comm.example:8081";
                    default:
                        return "http://api-comm.example:8081";
                }
            }
        }
        public string AuthUrl
        {
            get
            {
                switch (RunningEnvironment)
                {
                    case RunningEnvironment.DEV:
                        return "http://localhost:8081";
                    case RunningEnvironment.BETA:
                        return "http://api-dev.example:8081";
                    case RunningEnvironment.REAL:
                        return "http://api-comm.example:8081";
                    default:
                        return "http://api-comm.example:8081";
                }
            }
        }
        /// <summary>
        /// This uses the same hosts as logUrl on port 9093. PerfMonitoringUrl below returns exactly
        /// the same values.
        /// </summary>
        public string AlimtalkUrl
        {
            get
            {
                switch (RunningEnvironment)
                {
                    case RunningEnvironment.DEV:
                        return "http://localhost:9093";
                    case RunningEnvironment.BETA:
                        return "http://api-dev.example:9093";
                    case RunningEnvironment.REAL:
                        return "http://api-comm.example:9093";
                    default:
                        return "http://api-comm.example:9093";
                }
            }
        }
        public string PerfMonitoringUrl
        {
            get
            {
                switch (RunningEnvironment)
                {
                    case RunningEnvironment.DEV:
                        return "http://localhost:9093";
                    case RunningEnvironment.BETA:
                        return "http://api-dev.example:9093";
                    case RunningEnvironment.REAL:
                        return "http://api-comm.example:9093";
                    default:
                        return "http://api-comm.example:9093";
                }
            }
        }

        public string accessKey { get; private set; } = "<ACCESS_KEY>";
        public string secureKey { get; private set; } = "<SECURE_KEY>";

        public event EventHandler<EventArgs> ConfigChangedEvent;
        /// <summary>
        /// These three start from the JSON saved in the config section. A server reply that has a
        /// body replaces all of them. The self-auth fallback builds its reply from saved JSON but
        /// leaves these fields as they were.
        /// </summary>
        public AuthInfo authInfo { get; private set; }
        public DatabaseInfo databaseInfo { get; private set; }
        public StoreEtcOption storeEtcOption { get; private set; }

        /// <summary>
        /// This is set only through SetStoreTypeEnum. Until a login or a self-auth maps a store
        /// type string, it holds the enum's default value, which AppName4System and callers of
        /// GetInitialCatalog read.
        /// </summary>
        public StoreType storeType { get; private set; }
        public bool IsLoginSuccess { get; private set; }
        /// <summary>
        /// This marks a login in progress. Both LoadConfigFromWebApi overloads test and set it
        /// under authRunningLock, so a second call that overlaps a running one returns -77 at once
        /// and does not touch any state.
        /// </summary>
        public bool AuthRunning { get; private set; }
        private readonly object authRunningLock = new object();

        /// <summary>
        /// These are fixed defaults for the perfmon repository database name and its mdf and ldf
        /// folders. Nothing in this class reads them back from configuration.
        /// </summary>
        public string perfmonRepositoryDbName { get; private set; } = "DBA";
        public string perfmonRepositoryFilePathMdf { get; private set; } = @"C:\Program Files (x86)\EnjoySoft\sqlData";
        public string perfmonRepositoryFilePathLdf { get; private set; } = @"C:\Program Files (x86)\EnjoySoft\sqlData";
        public PerfmonConfig perfmonConfig { get; private set; }
        public SqlmonConfig sqlmonConfig { get; private set; }
        public LazyLogBaseConfig LazyLogBaseConfig { get; private set; }

        #region Object Storage Setting

        /// <summary>
        /// These hold encrypted values. GetSqlCredential decrypts them each time a connection is
        /// built and does not cache the plain text.
        /// </summary>
        private string DbId = "<ENCRYPTED_DB_ID>";
        private string DbPassword = "<ENCRYPTED_DB_PASSWORD>";

        /// <summary>
        /// DEV uses a local endpoint on port 9000, and every other environment uses the hosted
        /// object storage endpoint. GetObjectStorageInstance reads this each time it builds a
        /// client.
        /// </summary>
        private string ObjectEndPoint
        {
            get
            {
                switch (RunningEnvironment)
                {
                    case RunningEnvironment.DEV:
                        return "localhost:9000";
                    default:
                        return "kr.objectstorage.ncloud.com";
                }
            }
        }
        private string ObjectAccessKey = "<OBJECT_ACCESS_KEY>";
        private string ObjectSecureKey = "<OBJECT_SECRET_KEY>";

        #endregion

        /// <summary>
        /// The order of steps matters here. The environment must be known before the perfmon and
        /// sqlmon configs are built, because those copy logUrl. If reading the environment fails,
        /// for example when the stored value is not an enum name, REAL is used and the error is
        /// logged. SetRunningEnvironment has no catch around it here, so a failure to write the
        /// file escapes the constructor and, through Lazy, every later read of Instance.
        /// </summary>
        public Config()
        {
            try
            {
                RunningEnvironment = GetRunningEnvironment();
            }
            catch(Exception ex)
            {
                RunningEnvironment = RunningEnvironment.REAL;
                logger.Error($"{MethodBase.GetCurrentMethod().Name}\n Message : {ex.Message}\n StackTrace : {ex.StackTrace}\n");
            }

            // Writing the value back adds the RunningEnvironment key when it is missing and stores
            // the name in upper case. For example, a stored value of "beta" parses to BETA and is
            // saved as "BETA".
            SetRunningEnvironment(RunningEnvironment);

            appName = Assembly.GetEntryAssembly().GetName().Name;
            guid = Guid.NewGuid();

            // These defaults exist before the saved JSON is read, so authInfo stays a non-null
            // empty object when the stored AuthInfo JSON deserializes to null.
            authInfo = new AuthInfo();
            databaseInfo = new DatabaseInfo();

            configSection = ConfigSection.Open();

            // The saved AuthInfo JSON is parsed twice: once to test for null and once more to
            // assign the result.
            if (JsonConvert.DeserializeObject<AuthInfo>(configSection.StoreInfo.AuthInfo) != null)
            {
                this.authInfo = JsonConvert.DeserializeObject<AuthInfo>(configSection.StoreInfo.AuthInfo);
            }
            
            // Unlike authInfo, these two take whatever deserialization returns, including null.
            // GetDbConfig checks databaseInfo for null, but GetSqlConnection, GetSearchPattern and
            // GetObjectStorageInstance read it directly.
            this.databaseInfo = JsonConvert.DeserializeObject<DatabaseInfo>(configSection.StoreInfo.DatabaseInfo);
            this.storeEtcOption = JsonConvert.DeserializeObject<StoreEtcOption>(configSection.StoreInfo.StoreEtcOption);

            configSection.Save();

            // These three configs are built from constants and not from the config section. The
            // two monitor configs copy logUrl at construction, so a later change of environment
            // does not reach them.
            this.perfmonConfig = LoadConfigPerfmon();
            this.sqlmonConfig = LoadConfigSqlmon();
            this.LazyLogBaseConfig = LoadlazyLogBaseConfig();
        }

        private PerfmonConfig LoadConfigPerfmon()
        {
            // Here 60 * 24 is 1440 minutes, one day. Both TableSlideMin and
            // CounterDataPartitionMin use it, and the counters are probed every 60 seconds.
            PerfmonConfig PmonConfig = new PerfmonConfig
            {
                PerfmonWebApiCallEndPointUrl = logUrl,
                SenderType = "A",
                SkipLoadCounter = "Y",
                ProbeIntervalSec = 60, // 수집 간격(sec)
                TableSlideMin = 60 * 24, // 테이블 슬라이드 간격(min)
                CounterDataRemainTableCnt = 5,
                CounterDataPartitionMin = 60 * 24, // TableSlideMin 와 같아야 함
                CounterDataPartitionMaxCount = 5, // 테이블 파티션 최대 갯수
                WebApiIntervalModValue = 1, // perfmon
                CounterLevel = 2
            };

            return PmonConfig;
        }

        private SqlmonConfig LoadConfigSqlmon()
        {
            // Each collector has its own probe interval: query stats every 300 seconds (five
            // minutes), workers every 60, sp_lock2 every 3 and the error log every 60. Every slide
            // interval is 1440 minutes.
            SqlmonConfig SqlmonConfig = new SqlmonConfig
            {
                SqlmonWebApiCallEndPointUrl = logUrl,
                SenderType = "A",

                dm_exec_query_stats_ProbeIntervalSec = 60 * 5,
                dm_exec_query_stats_TableSlideMin = 60 * 24,
                dm_exec_query_stats_RemainTableCnt = 5,
                dm_exec_query_stats_WebApiIntervalModValue = 1,

                dm_os_workers_ProbeIntervalSec = 60,
                dm_os_workers_TableSlideMin = 60 * 24,
                dm_os_workers_RemainTableCnt = 5,
                dm_os_workers_WebApiIntervalModValue = 1,

                sp_lock2_ProbeIntervalSec = 3,
                sp_lock2_TableSlideMin = 60 * 24,
                sp_lock2_RemainTableCnt = 5,
                sp_lock2_WebApiIntervalModValue = 1,

                sp_readerrorlog_ProbeIntervalSec = 60,
                sp_readagentlog_ProbeIntervalSec = 0
            };

            return SqlmonConfig;
        }

        private LazyLogBaseConfig LoadlazyLogBaseConfig()
        {
            // The SQL Server version and service name are fixed here and are not detected from the
            // machine.
            LazyLogBaseConfig lazyLogBaseConfig = new LazyLogBaseConfig
            {
                Version = "2012", // "2008", "2012", "2014", "2016", "2017", "2019"
                servicename = "MSSQLSERVER"
            };

            return lazyLogBaseConfig;
        }

        /// <summary>
        /// 방화벽 설정
        /// 어플리케이션 시작 시 실행 되는 정책
        /// </summary>
        /// <param name="ruleName">방화벽 정책 제목</param>
        /// <param name="description">설명</param>
        /// <param name="localPorts">열어줄 포트</param>
        /// <returns>존재하거나, 이상없을 시 True / 실패 시 False</returns>
        public bool SetFirewall(string ruleName, string description, string localPorts)
        {
            // The method returns true when a matching rule already exists or a new rule was added.
            // Any exception from the firewall COM objects is logged and turned into false.
            bool result = false;
            try
            {
                // HNetCfg.FwPolicy2 is the COM ProgID of the Windows Firewall policy object. Its
                // Rules collection lists every rule on the machine.
                INetFwPolicy2 fwPolicy2 = (INetFwPolicy2)Activator.CreateInstance(Type.GetTypeFromProgID("HNetCfg.FwPolicy2"));

                bool isFindRule = false;
                foreach (INetFwRule item in fwPolicy2.Rules)
                {
                    // A rule matches only when its name and port string are equal to the arguments
                    // and its application name is not empty. For example, a rule with the same
                    // name but ports "1433", asked for "14333", is removed and then created again
                    // with the new ports. A rule with that name and port but no application is
                    // also recreated.
                    if (!string.IsNullOrEmpty(item.Name) && !string.IsNullOrEmpty(item.LocalPorts) && !string.IsNullOrEmpty(item.ApplicationName))
                        if (item.Name.Equals(ruleName))
                            if (item.LocalPorts.Equals(localPorts))
                            {
                                isFindRule = true;
                                break;
                            }
                }

                if (isFindRule)
                    return true; //룰이 있으므로 성공으로 처리
                else
                {
                    /////////////////////////////기존 룰이 있으면 삭제/////////////////////////////
                    fwPolicy2.Rules.Remove(ruleName);
                    //룰이 존재하지 않는 경우 Rule 추가
                    INetFwRule firewallRule = (INetFwRule)Activator.CreateInstance(Type.GetTypeFromProgID("HNetCfg.FWRule")); /// "HNetCfg.FWRule" 라고 합니다..
                    // The new rule is an enabled inbound allow rule for TCP on every interface
                    // type. NET_FW_IP_PROTOCOL_TCP converts to 6, the IP protocol number for TCP,
                    // because Protocol takes an int.
                    firewallRule.Action = NET_FW_ACTION_.NET_FW_ACTION_ALLOW;
                    firewallRule.Direction = NET_FW_RULE_DIRECTION_.NET_FW_RULE_DIR_IN;
                    firewallRule.Description = description;
                    firewallRule.Protocol = Convert.ToInt32(NET_FW_IP_PROTOCOL_.NET_FW_IP_PROTOCOL_TCP);
                    //Specify the local port:
                    firewallRule.LocalPorts = localPorts;
                    firewallRule.Enabled = true;
                    firewallRule.InterfaceTypes = "All";
                    firewallRule.Name = ruleName;
                    firewallRule.Grouping = "Mirimex";
                    // The add goes through a second policy object. The first one is used only for
                    // the search and the remove above.
                    INetFwPolicy2 firewallPolicy = (INetFwPolicy2)Activator.CreateInstance(Type.GetTypeFromProgID("HNetCfg.FwPolicy2"));
                    firewallPolicy.Rules.Add(firewallRule);
                    result = true;
                }
            }
            catch (Exception ex)
            {
                logger.Error($"{ex.Message}, {ex.StackTrace}");
            }

            return result;
        }

        /// <summary>
        /// 내부 API 호출에 사용할 토큰 가져오기
        /// </summary>
        /// <param name="authRequest">인증 요청</param>
        /// <param name="appName">Agent App Name</param>
        /// <returns></returns>
        public async Task<AuthResponse> LoadConfigFromWebApi(AuthRequest authRequest = null, string appName = "")
        {
            // The start time is kept so that the end log can report how many milliseconds the
            // whole call took.
            System.DateTime StartDate = DateTime.Now;
            logger.Info(string.Format("[LoadConfigFromWebApi] Start:::{0}", StartDate));
            // Only ID and KioskInfo go to the log and the password does not. The null-conditional
            // reads let Program.Main call this with no request, in which case both values log as
            // null.
            logger.Info($"[LoadConfigFromWebApi] authRequest: " + JsonConvert.SerializeObject(new { ID = authRequest?.ID, KioskInfo = authRequest?.KioskInfo }, Newtonsoft.Json.Formatting.Indented));

            // The response starts as a failure with an empty body. Each path below overwrites only
            // the header fields it knows, so ResultCode keeps its default where a path does not
            // set it.
            AuthResponse authResponse = new AuthResponse
            {
                header = new Header
                {
                    IsSuccessful = false
                },
                body = new AuthRequestBody()
            };

            try
            {
                string _BaseUrl = AuthUrl;
                string _targetUrl = "/api/Center/Auth";
                // These four values are snapshots taken before the call. The check after the
                // server call compares them with the new state to decide whether
                // ConfigChangedEvent fires. IsMainDbCurrent stays "0" when authInfo is null.
                bool IsLoginSuccessCurrent = IsLoginSuccess;
                string SystemTypeCurrent = this.configSection.StoreInfo.SystemType;
                string CurrentStoreType = this.configSection.StoreInfo.StoreType;
                string IsMainDbCurrent = "0";
                if (this.authInfo != null)
                {
                    IsMainDbCurrent = this.authInfo.IsMainDb;
                }
                // The request starts with empty ID and PW, and GetDeviceInfo supplies the device
                // data with empty serial numbers. The branches below fill the credentials from the
                // caller's request or from the saved section.
                AuthRequest _request = new AuthRequest
                {
                    ID = "",
                    PW = ""
                };
                DeviceInfo deviceInfo = GetDeviceInfo();
                _request.KioskInfo = deviceInfo;

                // Only the check-and-set runs under the lock, so the await further down never runs
                // while the lock is held. The -77 return leaves AuthRunning set, because it
                // belongs to the call that is already running.
                lock (authRunningLock)
                {
                    if (AuthRunning)
                    {
                        authResponse.header.IsSuccessful = false;
                        authResponse.header.ResultCode = -77;
                        authResponse.header.ResultMsg = "Agent 인증 실패(인증 프로세스 실행 중)";
                        authResponse.body = null;

                        logger.Error($"[LoadConfigFromWebApi] authResponse: " + JsonConvert.SerializeObject(authResponse, Newtonsoft.Json.Formatting.Indented));
                        return authResponse;
                    }
                    else
                        AuthRunning = true;
                }

                // A missing internet connection is only logged here and the call goes on. It
                // usually surfaces later as an empty IP field or a failed web call, which leads to
                // the self-auth fallback.
                if (!Common.IsInternetConnected())
                {
                    logger.Error($"[LoadConfigFromWebApi] 인터넷 연결 오류");                   
                }

                if (authRequest != null)
                {
                    // When the caller passes a request whose ID, PW and SerialNo are all empty,
                    // the saved ID, password and serial numbers are used instead. Otherwise all
                    // four of the caller's values are used, even empty ones. The caller's
                    // KioskInfo must not be null on this path.
                    if (string.IsNullOrEmpty(authRequest.ID) && string.IsNullOrEmpty(authRequest.PW) && string.IsNullOrEmpty(authRequest.KioskInfo.SerialNo))
                    {
                        _request.ID = configSection.StoreInfo.UserId;
                        _request.PW = configSection.StoreInfo.UserPw;
                        _request.KioskInfo.SerialNo = configSection.StoreInfo.SerialNo;
                        _request.KioskInfo.SubSerialNo = configSection.StoreInfo.SubSerialNo;
                    }
                    else
                    {
                        _request.ID = authRequest.ID;
                        _request.PW = authRequest.PW;
                        _request.KioskInfo.SerialNo = authRequest.KioskInfo.SerialNo;
                        _request.KioskInfo.SubSerialNo = authRequest.KioskInfo.SubSerialNo;
                    }
                }
                else
                {
                    // Without a request, as when Program.Main calls this, only the saved ID and
                    // serial numbers that are not empty are copied. The password is taken from the
                    // saved section only on the kiosk endpoint path below.
                    if (!string.IsNullOrEmpty(configSection.StoreInfo.UserId))
                    {
                        _request.ID = configSection.StoreInfo.UserId;
                    }
                    if (!string.IsNullOrEmpty(configSection.StoreInfo.SerialNo))
                    {
                        _request.KioskInfo.SerialNo = configSection.StoreInfo.SerialNo;
                    }
                    if (!string.IsNullOrEmpty(configSection.StoreInfo.SubSerialNo))
                    {
                        _request.KioskInfo.SubSerialNo = configSection.StoreInfo.SubSerialNo;
                    }
                }

                // A non-empty appName argument or a non-empty saved SystemType selects the kiosk
                // endpoint. Since appName is written into SystemType, one call with appName "X"
                // makes later calls without appName use the kiosk endpoint too, as long as a later
                // Save stores that value.
                if (!string.IsNullOrEmpty(appName) || !string.IsNullOrEmpty(configSection.StoreInfo.SystemType))
                {
                    _targetUrl = "/api/InstantKiosk/Auth";
                    if (string.IsNullOrEmpty(_request.PW) && !string.IsNullOrEmpty(configSection.StoreInfo.UserPw))
                    {
                        _request.PW = configSection.StoreInfo.UserPw;
                    }

                    if (!string.IsNullOrEmpty(appName))
                    {
                        configSection.StoreInfo.SystemType = appName;
                    }
                }
                else
                {
                    _targetUrl = "/api/Center/Auth";
                }

                try
                {
                    SoaCall sc = new SoaCall();
                    logger.Info("[LoadConfigFromWebApi] request:" + JsonConvert.SerializeObject(new { _request.ID, _request.KioskInfo }, Newtonsoft.Json.Formatting.Indented));

                    // Without an external IP, an internal IP or a MAC address, no server call is
                    // made. The thrown exception goes to the inner catch, which falls back to
                    // self-auth when a store type is saved.
                    if (string.IsNullOrEmpty(deviceInfo.ExternalIp) || string.IsNullOrEmpty(deviceInfo.InternalIp) || string.IsNullOrEmpty(deviceInfo.MacAddress))
                    {
                        logger.Error($"[LoadConfigFromWebApi] IP 정보를 가져오는 중 오류가 발생했습니다. 자체인증으로 처리 합니다.");
                        throw new Exception("IP 정보를 가져오는 중 오류가 발생했습니다. 자체인증으로 처리 합니다.");
                    }
                    else
                    {
                        // 원격 서버에 인증 및 인스턴스 정보 요청
                        AuthResponse responseFromServer = JsonConvert.DeserializeObject<AuthResponse>(await sc.WebApiCall(_BaseUrl, TalriTia.RestAPI.RequestType.POST, _targetUrl, JsonConvert.SerializeObject(_request)));
                        logger.Info("[LoadConfigFromWebApi] response:" + JsonConvert.SerializeObject(responseFromServer.header, Newtonsoft.Json.Formatting.Indented));
                        // A reply without a header goes to the fallback like a network error. A
                        // reply with a header but no body is a rejection: IsSuccessful stays
                        // false, the body stays the empty object, and nothing is written to the
                        // config section.
                        if (responseFromServer.header == null)
                        {
                            logger.Error($"[LoadConfigFromWebApi] 서버 통신 오류");
                            throw new Exception("서버 통신 오류");
                        }
                        else if (responseFromServer.body == null)
                        {
                            // 본문 없는 응답(인증 거부)은 서버의 결과 그대로 실패 처리 (자체 인증 아님)
                            IsLoginSuccess = false;
                            authResponse.header.ResultCode = responseFromServer.header.ResultCode;
                            authResponse.header.ResultMsg = responseFromServer.header.ResultMsg;
                        }
                        else
                        {
                            // Login counts as successful only when IsSuccessful is true and
                            // ResultCode is 0 or more. The store data below is saved in both
                            // cases, so a reply with IsSuccessful true and code -1 still updates
                            // the section while IsLoginSuccess is false.
                            if (responseFromServer.header.IsSuccessful && responseFromServer.header.ResultCode >= 0)
                            {
                                IsLoginSuccess = true;
                            }
                            else
                            {
                                IsLoginSuccess = false;
                            }

                            // UseYn "Y" becomes IsEnable true, and any other value becomes false.
                            // The password saved is the one that was sent, not one returned by the
                            // server. Save runs before the in-memory fields are replaced.
                            this.configSection.StoreInfo.IsEnable = responseFromServer.body.StoreInfo.UseYn == "Y";
                            this.configSection.StoreInfo.StoreIdx = responseFromServer.body.StoreInfo.StoreIdx;
                            this.configSection.StoreInfo.StoreName = responseFromServer.body.StoreInfo.StoreName;
                            this.configSection.StoreInfo.StoreType = responseFromServer.body.StoreInfo.StoreType;
                            this.configSection.StoreInfo.ZipCode = responseFromServer.body.StoreInfo.StoreZipCode;
                            this.configSection.StoreInfo.StoreAddr1 = responseFromServer.body.StoreInfo.StoreAddr1;
                            this.configSection.StoreInfo.StoreAddr2 = responseFromServer.body.StoreInfo.StoreAddr2;
                            this.configSection.StoreInfo.StoreTel = responseFromServer.body.StoreInfo.StoreTel;
                            this.configSection.StoreInfo.SaupNo = responseFromServer.body.StoreInfo.SaupNo;
                            this.configSection.StoreInfo.BossName = responseFromServer.body.StoreInfo.BossName;
                            this.configSection.StoreInfo.BossHp = responseFromServer.body.StoreInfo.BossHp;
                            this.configSection.StoreInfo.UserId = responseFromServer.body.StoreInfo.UserId;
                            this.configSection.StoreInfo.UserPw = _request.PW;
                            this.configSection.StoreInfo.UserName = responseFromServer.body.StoreInfo.UserName;
                            this.configSection.StoreInfo.SerialNo = responseFromServer.body.AuthInfo.SerialNo;
                            this.configSection.StoreInfo.SubSerialNo = responseFromServer.body.AuthInfo.SubSerialNo;
                            this.configSection.StoreInfo.AuthInfo = JsonConvert.SerializeObject(responseFromServer.body.AuthInfo);
                            this.configSection.StoreInfo.DatabaseInfo = JsonConvert.SerializeObject(responseFromServer.body.DatabaseInfo);
                            this.configSection.StoreInfo.StoreEtcOption = JsonConvert.SerializeObject(responseFromServer.body.StoreEtcOption);
                            this.configSection.Save();
                            authInfo = responseFromServer.body.AuthInfo;
                            databaseInfo = responseFromServer.body.DatabaseInfo;
                            storeEtcOption = responseFromServer.body.StoreEtcOption;

                            // The store type label from the server decides storeType, which
                            // GetInitialCatalog and AppName4System depend on.
                            SetStoreTypeEnum(responseFromServer.body.StoreInfo.StoreType);

                            authResponse.header.IsSuccessful = responseFromServer.header.IsSuccessful;
                            authResponse.header.ResultCode = responseFromServer.header.ResultCode;
                            authResponse.header.ResultMsg = responseFromServer.header.ResultMsg;

                            authResponse.body = responseFromServer.body;
                        }
                    }
                }
                catch (Exception ex)
                {
                    logger.Error("[LoadConfigFromWebApi] " + $"\n MethodName : {MethodBase.GetCurrentMethod().Name}\n Message : {ex.Message}\n StackTrace : {ex.StackTrace}\n");

                    // Without a saved store type there is nothing to fall back on, so -88 is
                    // returned and IsLoginSuccess keeps its previous value. Otherwise the reply is
                    // rebuilt from the saved section with code 20, and IsLoginSuccess is set to
                    // true.
                    if (string.IsNullOrEmpty(this.configSection.StoreInfo.StoreType))
                    {
                        authResponse.header.IsSuccessful = false;
                        authResponse.header.ResultCode = -88;
                        authResponse.header.ResultMsg = "시스템 점검중";
                    }
                    else
                    {
                        logger.Info($"[LoadConfigFromWebApi] Agent 자체 인증 시작");
                        authResponse.header.IsSuccessful = true;
                        authResponse.header.ResultCode = 20;
                        authResponse.header.ResultMsg = "Agent 자체 인증 완료";
                        // The body is rebuilt from the saved section. AuthInfo, DatabaseInfo and
                        // StoreEtcOption are parsed from their stored JSON for the reply only, and
                        // the in-memory fields of the same names are not changed.
                        authResponse.body = new AuthRequestBody
                        {
                            StoreInfo = new StoreInfo
                            {
                                StoreIdx = this.configSection.StoreInfo.StoreIdx,
                                StoreName = this.configSection.StoreInfo.StoreName,
                                StoreType = this.configSection.StoreInfo.StoreType,
                                StoreZipCode = this.configSection.StoreInfo.ZipCode,
                                StoreAddr1 = this.configSection.StoreInfo.StoreAddr1,
                                StoreAddr2 = this.configSection.StoreInfo.StoreAddr2,
                                StoreTel = this.configSection.StoreInfo.StoreTel,
                                SaupNo = this.configSection.StoreInfo.SaupNo,
                                BossName = this.configSection.StoreInfo.BossName,
                                BossHp = this.configSection.StoreInfo.BossHp,
                                UserId = this.configSection.StoreInfo.UserId,
                                UserName = this.configSection.StoreInfo.UserName,
                                UseYn = this.configSection.StoreInfo.IsEnable ? "Y" : "N"
                            },
                            AuthInfo = JsonConvert.DeserializeObject<AuthInfo>(this.configSection.StoreInfo.AuthInfo),
                            DatabaseInfo = JsonConvert.DeserializeObject<DatabaseInfo>(this.configSection.StoreInfo.DatabaseInfo),
                            StoreEtcOption = JsonConvert.DeserializeObject<StoreEtcOption>(this.configSection.StoreInfo.StoreEtcOption)
                        };
                        IsLoginSuccess = true;
                        SetStoreTypeEnum(this.configSection.StoreInfo.StoreType);

                        logger.Info($"[LoadConfigFromWebApi] Agent 자체 인증 완료");
                    }
                }

                // 로그 보내기 결과가 변경된 경우 로그 보내기를 다시 설정
                if (IsLoginSuccessCurrent != IsLoginSuccess || SystemTypeCurrent != this.configSection.StoreInfo.SystemType || CurrentStoreType != this.configSection.StoreInfo.StoreType || IsMainDbCurrent != this.authInfo.IsMainDb)
                {
                    // This runs when any of the four snapshots differs. For example, the first
                    // self-auth after start changes IsLoginSuccess from false to true. The check
                    // reads this.authInfo.IsMainDb, so authInfo must not be null at this point.
                    logger.Warn($"[LoadConfigFromWebApi] IsLoginSuccessCurrent : {IsLoginSuccessCurrent}, IsLoginSuccess : {IsLoginSuccess}, " +
                        $"SystemTypeCurrent : {SystemTypeCurrent}, configSection.StoreInfo.SystemType : {this.configSection.StoreInfo.SystemType}, " +
                        $"CurrentStoreType : {CurrentStoreType}, configSection.StoreInfo.StoreType : {this.configSection.StoreInfo.StoreType}" +
                        $"IsMainDbCurrent : {IsMainDbCurrent}, authInfo.IsMainDb : {this.authInfo.IsMainDb}");

                    // Handlers get null as EventArgs. They run synchronously on whichever thread
                    // resumed after the await, before this method returns.
                    ConfigChangedEvent?.Invoke(this, null);
                }
            }
            catch (Exception ex)
            {
                // Anything that escapes the inner try, including a failure in the change check,
                // ends here with -99, the exception message and IsLoginSuccess false.
                logger.Error("[LoadConfigFromWebApi] " + $"\n MethodName : {MethodBase.GetCurrentMethod().Name}\n Message : {ex.Message}\n StackTrace : {ex.StackTrace}\n");
                IsLoginSuccess = false;

                authResponse.header.IsSuccessful = false;
                authResponse.header.ResultCode = -99;
                authResponse.header.ResultMsg = ex.Message;
            }

            logger.Warn($"[LoadConfigFromWebApi] authResponse: " + JsonConvert.SerializeObject(authResponse.header, Newtonsoft.Json.Formatting.Indented));
            // Every path that got past the lock reaches this line, so the flag is cleared after
            // success, fallback and outer failure alike.
            AuthRunning = false;
            logger.Info(string.Format("[LoadConfigFromWebApi] End:::{0}", (System.DateTime.Now - StartDate).TotalMilliseconds));
            return authResponse;
        }

        /// <summary>
        /// This overload sends the caller's UserLoginRequest unchanged to the user-login endpoint.
        /// It has no device data and no self-auth fallback: every failure ends as -99 with the
        /// exception message.
        /// </summary>
        public async Task<AuthResponse> LoadConfigFromWebApi(UserLoginRequest authRequest)
        {
            AuthResponse authResponse = new AuthResponse
            {
                header = new Header
                {
                    IsSuccessful = false
                },
                body = new AuthRequestBody()
            };

            try
            {
                string _BaseUrl = AuthUrl;
                string _targetUrl = "/api/Center/UserLogin";
                bool IsLoginSuccessCurrent = IsLoginSuccess;
                string SystemTypeCurrent = configSection.StoreInfo.SystemType;
                string CurrentStoreType = configSection.StoreInfo.StoreType;
                string IsMainDbCurrent = "0";
                if (authInfo != null)
                {
                    IsMainDbCurrent = authInfo.IsMainDb;
                }

                lock (authRunningLock)
                {
                    if (AuthRunning)
                    {
                        authResponse.header.IsSuccessful = false;
                        authResponse.header.ResultCode = -77;
                        authResponse.header.ResultMsg = "Agent 인증 실패(인증 프로세스 실행 중)";
                        authResponse.body = null;
                        return authResponse;
                    }
                    else
                        AuthRunning = true;
                }

                // This overload throws when there is no internet connection, while the other one
                // only logs it. The throw sends the call to the outer catch with -99.
                if (!Common.IsInternetConnected())
                {
                    //일단 오류로 처리
                    throw new Exception("인터넷 연결 오류");
                }

                try
                {
                    TalriTia.RestAPI.SoaCall sc = new TalriTia.RestAPI.SoaCall();

                    // 원격 서버에 인증 및 인스턴스 정보 요청
                    AuthResponse responseFromServer = JsonConvert.DeserializeObject<AuthResponse>(await sc.WebApiCall(_BaseUrl, TalriTia.RestAPI.RequestType.POST, _targetUrl, JsonConvert.SerializeObject(authRequest)));
                    // IsLoginSuccess is set before the body check. When the body is null, the
                    // throw below sends the call to the inner catch, which sets it back to false
                    // and reports the server's message with code -99.
                    if (responseFromServer.header.IsSuccessful && responseFromServer.header.ResultCode >= 0)
                    {
                        IsLoginSuccess = true;
                    }
                    else
                    {
                        IsLoginSuccess = false;
                    }

                    if (responseFromServer.body == null)
                        throw new Exception(responseFromServer.header.ResultMsg);

                    configSection.StoreInfo.IsEnable = responseFromServer.body.StoreInfo.UseYn == "Y";
                    configSection.StoreInfo.StoreIdx = responseFromServer.body.StoreInfo.StoreIdx;
                    configSection.StoreInfo.StoreName = responseFromServer.body.StoreInfo.StoreName;
                    configSection.StoreInfo.StoreType = responseFromServer.body.StoreInfo.StoreType;
                    configSection.StoreInfo.ZipCode = responseFromServer.body.StoreInfo.StoreZipCode;
                    configSection.StoreInfo.StoreAddr1 = responseFromServer.body.StoreInfo.StoreAddr1;
                    configSection.StoreInfo.StoreAddr2 = responseFromServer.body.StoreInfo.StoreAddr2;
                    configSection.StoreInfo.StoreTel = responseFromServer.body.StoreInfo.StoreTel;
                    configSection.StoreInfo.SaupNo = responseFromServer.body.StoreInfo.SaupNo;
                    configSection.StoreInfo.BossName = responseFromServer.body.StoreInfo.BossName;
                    configSection.StoreInfo.BossHp = responseFromServer.body.StoreInfo.BossHp;
                    configSection.StoreInfo.UserId = responseFromServer.body.StoreInfo.UserId;
                    // The password saved is the one the caller sent, so the next
                    // LoadConfigFromWebApi without a request can reuse it.
                    configSection.StoreInfo.UserPw = authRequest.PW;
                    configSection.StoreInfo.UserName = responseFromServer.body.StoreInfo.UserName;
                    configSection.StoreInfo.SerialNo = responseFromServer.body.AuthInfo.SerialNo;
                    configSection.StoreInfo.SubSerialNo = responseFromServer.body.AuthInfo.SubSerialNo;
                    configSection.StoreInfo.AuthInfo = JsonConvert.SerializeObject(responseFromServer.body.AuthInfo);
                    configSection.StoreInfo.DatabaseInfo = JsonConvert.SerializeObject(responseFromServer.body.DatabaseInfo);
                    configSection.StoreInfo.StoreEtcOption = JsonConvert.SerializeObject(responseFromServer.body.StoreEtcOption);
                    configSection.Save();
                    authInfo = responseFromServer.body.AuthInfo;
                    databaseInfo = responseFromServer.body.DatabaseInfo;
                    storeEtcOption = responseFromServer.body.StoreEtcOption;

                    SetStoreTypeEnum(responseFromServer.body.StoreInfo.StoreType);

                    authResponse.header.IsSuccessful = responseFromServer.header.IsSuccessful;
                    authResponse.header.ResultCode = responseFromServer.header.ResultCode;
                    authResponse.header.ResultMsg = responseFromServer.header.ResultMsg;

                    authResponse.body = responseFromServer.body;
                }
                catch (Exception ex)
                {
                    logger.Error($"\n MethodName : {MethodBase.GetCurrentMethod().Name}\n Message : {ex.Message}\n StackTrace : {ex.StackTrace}\n");
                    IsLoginSuccess = false;
                    authResponse.header.ResultCode = -99;
                    authResponse.header.ResultMsg = ex.Message;
                }

                // 로그 보내기 결과가 변경된 경우 로그 보내기를 다시 설정
                if (IsLoginSuccessCurrent != IsLoginSuccess || SystemTypeCurrent != configSection.StoreInfo.SystemType || CurrentStoreType != configSection.StoreInfo.StoreType || IsMainDbCurrent != authInfo.IsMainDb)
                {
                    // The change check and the event work the same way as in the other overload.
                    // They run after the inner catch too, so a failed login that changes
                    // IsLoginSuccess from true to false also raises ConfigChangedEvent.
                    logger.Warn($"[LoadConfigFromWebApi] IsLoginSuccessCurrent : {IsLoginSuccessCurrent}, IsLoginSuccess : {IsLoginSuccess}, " +
                        $"SystemTypeCurrent : {SystemTypeCurrent}, configSection.StoreInfo.SystemType : {this.configSection.StoreInfo.SystemType}, " +
                        $"CurrentStoreType : {CurrentStoreType}, configSection.StoreInfo.StoreType : {this.configSection.StoreInfo.StoreType}" +
                        $"IsMainDbCurrent : {IsMainDbCurrent}, authInfo.IsMainDb : {this.authInfo.IsMainDb}");

                    ConfigChangedEvent?.Invoke(this, null);
                }
            }
            catch (Exception ex)
            {
                logger.Error($"\n MethodName : {MethodBase.GetCurrentMethod().Name}\n Message : {ex.Message}\n StackTrace : {ex.StackTrace}\n");
                IsLoginSuccess = false;

                authResponse.header.IsSuccessful = false;
                authResponse.header.ResultCode = -99;
                authResponse.header.ResultMsg = ex.Message;
            }

            logger.Warn(JsonConvert.SerializeObject(authResponse.header, Newtonsoft.Json.Formatting.Indented));
            // Clearing the flag here lets the next login proceed. The -77 return above never
            // reaches this line.
            AuthRunning = false;
            return authResponse;
        }

        /// <summary>
        /// The names are compared without regard to case, so "IMACHINE" matches "imachine". A name
        /// outside the four known ones returns an empty string, and a null name throws from Equals.
        /// </summary>
        public string GetDbRestorePath(string databaseName)
        {
            string dbBackupPath = string.Empty;
            try
            {
                if (databaseName.Equals("joymdb", StringComparison.OrdinalIgnoreCase))
                    dbBackupPath = @"C:\Program Files (x86)\JoyMachine\sqlData";
                if (databaseName.Equals("imachine", StringComparison.OrdinalIgnoreCase))
                    dbBackupPath = @"C:\Program Files (x86)\iMachine\sqlData";
                if (databaseName.Equals("kmachine", StringComparison.OrdinalIgnoreCase))
                    dbBackupPath = @"C:\Program Files (x86)\kMachine\sqlData";
                if (databaseName.Equals("mmachine", StringComparison.OrdinalIgnoreCase))
                    dbBackupPath = @"C:\Program Files (x86)\mMachine\sqlData";
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return dbBackupPath;
        }

        /// <summary>
        /// The four names are the same as in GetDbRestorePath, each mapped to a sqlBack folder
        /// instead of sqlData, and an unknown name again returns an empty string.
        /// </summary>
        public string GetDbBackupPath(string databaseName)
        {
            string dbBackupPath = string.Empty;
            try
            {
                if (databaseName.Equals("joymdb", StringComparison.OrdinalIgnoreCase))
                    dbBackupPath = @"C:\Program Files (x86)\JoyMachine\sqlBack";
                if (databaseName.Equals("imachine", StringComparison.OrdinalIgnoreCase))
                    dbBackupPath = @"C:\Program Files (x86)\iMachine\sqlBack";
                if (databaseName.Equals("kmachine", StringComparison.OrdinalIgnoreCase))
                    dbBackupPath = @"C:\Program Files (x86)\kMachine\sqlBack";
                if (databaseName.Equals("mmachine", StringComparison.OrdinalIgnoreCase))
                    dbBackupPath = @"C:\Program Files (x86)\mMachine\sqlBack";
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return dbBackupPath;
        }

        /// <summary>
        /// The DEV branch and the other branch fill the same fields from the same helpers. The time
        /// is formatted as yyyy-MM-dd HH:mm:ss.fff, to the millisecond. The serial numbers are left
        /// empty for LoadConfigFromWebApi to fill.
        /// </summary>
        public DeviceInfo GetDeviceInfo()
        {
            DeviceInfo deviceInfo;
            if (RunningEnvironment == RunningEnvironment.DEV)
            {
                deviceInfo = new DeviceInfo
                {
                    LocalSystemDate = string.Format("{0:yyyy-MM-dd HH:mm:ss.fff}", System.DateTime.Now),
                    ExternalIp = Common.GetExternalIpAddress(),
                    InternalIp = Common.GetLocalIpAddress(IpType.LocalFirstIp),
                    MacAddress = Common.GetMacAddress(),
                    HostName = Common.GetMachineName(),
                    SerialNo = "",
                    SubSerialNo = ""
                };
            }
            else
            {
                deviceInfo = new DeviceInfo
                {
                    LocalSystemDate = string.Format("{0:yyyy-MM-dd HH:mm:ss.fff}", System.DateTime.Now),
                    ExternalIp = Common.GetExternalIpAddress(),
                    InternalIp = Common.GetLocalIpAddress(IpType.LocalFirstIp),
                    MacAddress = Common.GetMacAddress(),
                    HostName = Common.GetMachineName(),
                    SerialNo = "",
                    SubSerialNo = ""
                };
            }

            return deviceInfo;
        }

        /// <summary>
        /// The pattern depends on databaseInfo.DbName. For "kmachine" it is "KMD*.*BAK", which
        /// matches file names whose extension ends in BAK, such as the .FBAK and .LBAK backup
        /// types. Any other name gives an empty pattern, and a null databaseInfo throws.
        /// </summary>
        public string GetSearchPattern()
        {
            string searchPattern = string.Empty;
            try
            {
                if (databaseInfo.DbName.Equals("joymdb", StringComparison.OrdinalIgnoreCase))
                    searchPattern = $"JMD*.*BAK";
                if (databaseInfo.DbName.Equals("imachine", StringComparison.OrdinalIgnoreCase))
                    searchPattern = $"IMD*.*BAK";
                if (databaseInfo.DbName.Equals("kmachine", StringComparison.OrdinalIgnoreCase))
                    searchPattern = $"KMD*.*BAK";
                if (databaseInfo.DbName.Equals("mmachine", StringComparison.OrdinalIgnoreCase))
                    searchPattern = "MMD*.*BAK";
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return searchPattern;
        }

        /// <summary>
        /// OpenExeConfiguration with the dll path opens TalriTia.dll.config next to the
        /// application. A missing key gives REAL. The value is parsed without regard to case, and a
        /// name that is not in the enum throws ArgumentException, which the constructor turns into
        /// REAL.
        /// </summary>
        public RunningEnvironment GetRunningEnvironment()
        {
            RunningEnvironment runningEnvironment;
            try
            {
                Configuration configFile = ConfigurationManager.OpenExeConfiguration(Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "TalriTia.dll"));
                KeyValueConfigurationCollection settings = configFile.AppSettings.Settings;
                if (settings["RunningEnvironment"] == null)
                {
                    runningEnvironment = RunningEnvironment.REAL;
                }
                else
                {
                    runningEnvironment = (RunningEnvironment)Enum.Parse(typeof(RunningEnvironment), settings["RunningEnvironment"].Value, true);
                }
            }
            catch (Exception)
            {
                throw;
            }

            return runningEnvironment;
        }

        /// <summary>
        /// The value is stored as the upper-case enum name. Saving in Modified mode writes only
        /// changed settings, and RefreshSection clears the cached appSettings section so the next
        /// ConfigurationManager read loads it from disk.
        /// </summary>
        public void SetRunningEnvironment(RunningEnvironment runningEnvironment)
        {
            try
            {
                Configuration configFile = ConfigurationManager.OpenExeConfiguration(Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "TalriTia.dll"));
                if (configFile.AppSettings.Settings["RunningEnvironment"] == null)
                {
                    configFile.AppSettings.Settings.Add("RunningEnvironment", runningEnvironment.ToString().ToUpper());
                }
                else
                {
                    configFile.AppSettings.Settings["RunningEnvironment"].Value = runningEnvironment.ToString().ToUpper();
                }
                configFile.Save(ConfigurationSaveMode.Modified);
                ConfigurationManager.RefreshSection(configFile.AppSettings.SectionInformation.Name);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// 운영환경 또는 b테스트서버의 데이터베이스에 접속할 때 사용
        /// </summary>
        /// <param name="InitialCatalog"></param>
        /// <param name="timeout"></param>
        /// <returns></returns>
        public SqlConnection GetSqlConnectionLocalOnly(string InitialCatalog = "", int timeout = 15)
        {
            // The data source is the local machine on TCP port 14333. An empty catalog falls back
            // to the singleton's databaseInfo.DbName, even when this method runs on a separate
            // instance. The connection is returned unopened and the caller must dispose it.
            if (!string.IsNullOrEmpty(InitialCatalog))
                return new SqlConnection(GetConnectionStringLocalOnly(InitialCatalog, timeout), GetSqlCredential());
            else
                return new SqlConnection(GetConnectionStringLocalOnly(Instance.databaseInfo.DbName, timeout), GetSqlCredential());
        }

        private string GetConnectionStringLocalOnly(string InitialCatalog, int timeout = 15)
        {
            SqlConnectionStringBuilder csBuilder = new SqlConnectionStringBuilder();
            // User name and password come through SqlCredential, so this string must not also set
            // a user, a password or integrated security, or the SqlConnection constructor rejects
            // the pair.
            csBuilder.DataSource = ".,14333";
            csBuilder.InitialCatalog = InitialCatalog;
            csBuilder.ConnectTimeout = timeout;

            return csBuilder.ConnectionString;
        }

        /// <summary>
        /// 매장 PC의 DB에 접속할 때 사용, Database 기본값은 configSection에 Load 할 때 설정된 DatabaseInfo.DbName
        /// </summary>
        /// <param name="InitialCatalog"></param>
        /// <param name="timeout"></param>
        /// <returns></returns>
        public SqlConnection GetSqlConnection(string InitialCatalog = "", int timeout = 15)
        {
            // This works like GetSqlConnectionLocalOnly, but the server is chosen from
            // authInfo.IsMainDb. GetInitialCatalog returns an empty string for instantKiosk, which
            // makes this fall back to databaseInfo.DbName.
            if (!string.IsNullOrEmpty(InitialCatalog))
                return new SqlConnection(GetConnectionString(InitialCatalog, timeout), GetSqlCredential());
            else
                return new SqlConnection(GetConnectionString(Instance.databaseInfo.DbName, timeout), GetSqlCredential());
        }

        private string GetConnectionString(string InitialCatalog, int timeout = 15)
        {
            string serverPath = ".";

            // IsMainDb "1" means the local server in BETA and REAL, but databaseInfo.InternalIp in
            // DEV. Any other value uses InternalIp, so an InternalIp value v gives the data source
            // "v,14333". A null IsMainDb throws here.
            if (authInfo.IsMainDb.Equals("1"))
            {
                if (RunningEnvironment == RunningEnvironment.DEV) 
                {
                    serverPath = databaseInfo.InternalIp;
                }
                else
                {
                    serverPath = ".";
                }
            }
            else
            {
                serverPath = databaseInfo.InternalIp;
            }

            SqlConnectionStringBuilder csBuilder = new SqlConnectionStringBuilder();
            csBuilder.DataSource = serverPath + ",14333";
            csBuilder.InitialCatalog = InitialCatalog;
            csBuilder.ConnectTimeout = timeout;

            return csBuilder.ConnectionString;
        }

        /// <summary>
        /// This lets the caller choose server, port, catalog and timeout. It defaults to the local
        /// master database with a 10-second timeout and uses the same credential as the other
        /// connections.
        /// </summary>
        public SqlConnection GetSqlConnectionDebug(string DataSource = ".", string Port = "14333", string InitialCatalog = "master", int Timeout = 10)
        {
            return new SqlConnection(GetConnectionStringDebug(DataSource, Port, InitialCatalog, Timeout), GetSqlCredential());
        }

        private string GetConnectionStringDebug(string DataSource = ".", string Port = "14333", string InitialCatalog = "master", int Timeout = 10)
        {
            SqlConnectionStringBuilder csBuilder = new SqlConnectionStringBuilder();
            csBuilder.DataSource = DataSource + "," + Port;
            csBuilder.InitialCatalog = InitialCatalog;
            csBuilder.ConnectTimeout = Timeout;

            return csBuilder.ConnectionString;
        }

        private SqlCredential GetSqlCredential()
        {
            // Both values are decrypted on every call and the password is passed as a
            // SecureString, because SqlCredential does not accept a plain string.
            return new SqlCredential(new Cryption("<CRYPTION_KEY>").Decrypt(DbId), TranString.convertToSecureString(new Cryption("<CRYPTION_KEY>").Decrypt(DbPassword)));
        }

        private void SetStoreTypeEnum(string storeType)
        {
            // The store type labels from the server are matched exactly, with case and spacing as
            // they stand. For example, "노래방" becomes kMachine, and any label not listed becomes
            // unkown.
            switch (storeType)
            {
                case "PC방":
                    this.storeType = StoreType.alsaNex;
                    break;
                case "노래방":
                    this.storeType = StoreType.kMachine;
                    break;
                case "아이머신":
                    this.storeType = StoreType.iMachine;
                    break;
                case "멀티머신":
                    this.storeType = StoreType.mMachine;
                    break;
                case "상품권판매기":
                    this.storeType = StoreType.instantKiosk;
                    break;
                case "본사서버":
                    this.storeType = StoreType.none;
                    break;
                default:
                    this.storeType = StoreType.unkown;
                    break;
            }
        }

        /// <summary>
        /// This works roughly as the reverse of SetStoreTypeEnum: kMachine gives "kmachine" and
        /// none gives "master". instantKiosk gives an empty string, and unkown or any other value
        /// throws ArgumentOutOfRangeException.
        /// </summary>
        public string GetInitialCatalog(StoreType storeType)
        {
            string result;
            switch (storeType)
            {
                case StoreType.alsaNex:
                    result = "joymdb";
                    break;
                case StoreType.kMachine:
                    result = "kmachine";
                    break;
                case StoreType.iMachine:
                    result = "imachine";
                    break;
                case StoreType.mMachine:
                    result = "mmachine";
                    break;
                case StoreType.none:
                    result = "master";
                    break;
                case StoreType.instantKiosk:
                    result = "";
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(storeType));
            }
            return result;
        }

        /// <summary>
        /// The suffix comes from storeType. For example, appName "X" with kMachine gives "X4km".
        /// Types with no suffix, including unkown, return appName unchanged.
        /// </summary>
        public string AppName4System
        {
            get
            {
                string appName4System;
                switch (this.storeType)
                {
                    case StoreType.alsaNex:
                        appName4System = appName + "4jm";
                        break;
                    case StoreType.kMachine:
                        appName4System = appName + "4km";
                        break;
                    case StoreType.iMachine:
                        appName4System = appName + "4im";
                        break;
                    case StoreType.mMachine:
                        appName4System = appName + "4mm";
                        break;
                    case StoreType.none:
                        appName4System = appName;
                        break;
                    case StoreType.instantKiosk:
                        appName4System = appName;
                        break;
                    default:
                        appName4System = appName;
                        break;
                }

                return appName4System;
            }
        }

        public ObjectStorage.ObjectStorage GetObjectStorageInstance()
        {
            // A new client is built on every call from the environment's endpoint and the SSL flag
            // in databaseInfo.ObjectStorageConfig. That flag must not be null when this is called.
            return new ObjectStorage.ObjectStorage(ObjectAccessKey, ObjectSecureKey, ObjectEndPoint, databaseInfo.ObjectStorageConfig.UseSSLObjectStorage);
        }

        public DatabaseInfo GetDbConfig()
        {
            // When databaseInfo or its ObjectStorageConfig is missing, callers get a new empty
            // DatabaseInfo instead of null.
            if(this.databaseInfo == null || this.databaseInfo.ObjectStorageConfig == null)
            {
                return new DatabaseInfo();
            }
            else
            {
                //object storage 설정중 secret key 값이 변경될 수 있으므로 복사 제공
                return (DatabaseInfo)this.databaseInfo.Clone();
            }
        }
    }
}
