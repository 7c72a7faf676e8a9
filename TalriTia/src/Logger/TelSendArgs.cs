using TalriTia.Global;

namespace TalriTia.Logger
{
    /// <summary>
    /// 텔레그램 메시지 전송 요청
    /// </summary>
    public class TelSendArgs
    {
        public int ReceiverIDX { get; set; }
        public string EventServer { get; set; }
        public string MSG { get; set; }
        public int MSGGroupIDX { get; set; }
        public int MSGLevelIDX { get; set; }
    }

    /// <summary>
    /// 알림 전송 요청 (장치 정보 + 메시지)
    /// </summary>
    public class TelSendAlert
    {
        public DeviceInfo DeviceInfo { get; set; }
        public string Message { get; set; }
    }
}
