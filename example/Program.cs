using System;
using System.Threading;
using TalriTia.Global;
using TalriTia.Logger;

namespace Example
{
    /// <summary>
    /// TalriTia 를 쓰는 다른 프로그램의 예: DMTool 이 하지 않는 호출 (사용자 로그인, 텔레그램, 알림, 방화벽)
    /// </summary>
    static class Program
    {
        static void Main()
        {
            Config config = Config.Instance;

            AuthResponse login = config.LoadConfigFromWebApi(new UserLoginRequest { ID = "sample01", PW = "pass1234" }).Result;
            Console.WriteLine($"UserLogin : {login.header.IsSuccessful}, {login.header.ResultMsg}, {config.configSection.StoreInfo.StoreName}");

            Logger.Instance.SendTelegram(1, "Example", "백업 점검 완료", 1, 1);
            Logger.Instance.SendAlert("백업 폴더 용량 부족");
            Console.WriteLine($"SetFirewall : {config.SetFirewall("DMTool", "DMTool agent", "14333")}");

            // 텔레그램, 알림, 로그는 기다리지 않고 보내므로 잠시 두고, 포그라운드인 로그 전송 스레드와 함께 끝낸다
            Thread.Sleep(2000);
            Environment.Exit(0);
        }
    }
}
