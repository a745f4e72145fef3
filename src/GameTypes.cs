/// <summary>
/// パズルの開放状況 (DataMgr.pzlFlg); Locked is the default of a new array.
/// </summary>
public enum PzlFlgType
{
    Locked,
    Unlocked,
    Solved,
}

/// <summary>
/// 言語 (SaveMgr.crntLang); the value indexes the language columns of LangDB, PzlDB and itemDB.
/// </summary>
public enum LangType
{
    ja,
    en,
    zh,
    ko,
}

/// <summary>
/// 効果音 (AudioMgr.sounds is labelled in this order; sounds[0] is the button click).
/// </summary>
public enum SfxType
{
    BtnClick,
    Correct,
}

/// <summary>
/// エフェクト (an index into EntityMgr.fxPrefabs).
/// </summary>
public static class FxType
{
    public const int ICE_CRASH = 0;
}

/// <summary>
/// BoxBtnCtrl.animBtn のアニメーション
/// </summary>
public enum AnimType
{
    SHAKE,
}

/// <summary>
/// FSMforSomething の状態
/// </summary>
public enum SomethingState
{
}
