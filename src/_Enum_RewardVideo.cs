public enum _Enum_RewardVideo
{
    No,         //  결과 없음
    Success,    //  끝까지 시청
    Skip,       //  건너뜀
}
