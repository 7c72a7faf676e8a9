namespace TalriTia.Global
{
    /// <summary>
    /// 실행 환경 (TalriTia.dll.config 의 RunningEnvironment, 대소문자 무시)
    /// </summary>
    public enum RunningEnvironment
    {
        DEV,
        BETA,
        REAL
    }

    /// <summary>
    /// 매장 유형 (StoreInfo.StoreType 문자열에서 변환)
    /// </summary>
    public enum StoreType
    {
        alsaNex,        // PC방
        kMachine,       // 노래방
        iMachine,       // 아이머신
        mMachine,       // 멀티머신
        instantKiosk,   // 상품권판매기
        none,           // 본사서버
        unkown
    }
}
