public enum CharacterSkinExpression
{
    _Idle,
    _Potion,
    _HighScore,
    _Dead,
}
