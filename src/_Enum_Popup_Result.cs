public enum _Enum_Popup_Result
{
    _0,         //  결과 없음
    _1_Exit,    //  닫기
    _2_Agree,   //  동의
}
