/// <summary>
/// Tells that a challenge skin has opened.
/// </summary>
public class _Popup_2_ChallengeSkin_1_Open : _Popup_2_ChallengeSkin
{
}
