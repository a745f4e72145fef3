/*
 * Keeps game progress and settings in ES2 storage, rotating saves across three slot files so that
 * consecutive saves land in different slots. safeSave starts a coroutine that writes DataMgr's
 * puzzle, hint and completion flags to the current slot, then advances the slot. loadLatest picks
 * the slot with the newest timestamp, loads it, and points the next save at the slot after it.
 * Per-slot values are keyed as slot name + "?tag=" + key. Language, volume, review flag and idle
 * time live in one separate file shared by all slots. The nowSaving flag stops a new save from
 * starting while one is running.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UniRx;
using System;
public class SaveMgr : SingletonMonoBehaviour<SaveMgr> {
    /// <summary>
    /// Slot index 0..2 selects one of these file names; every per-slot read and write goes through
    /// this array.
    /// </summary>
    private string[] saveTags = { "save00", "save01", "save02" };
    /// <summary>
    /// tGetCrntTime subtracts this from DateTime.Now, so timestamps count seconds since 1970
    /// measured in local time.
    /// </summary>
    static System.DateTime UnixEpoch = new System.DateTime(1970, 1, 1, 0, 0, 0, 0);
    private static int[] maxIdleTime = { 14400, 28800, 14400, 7200, 300 };
    /// <summary>
    /// File holding settings common to all slots; deleteAllSaveData removes it along with the
    /// slots.
    /// </summary>
    private string settingSaveTag = "save04";
    private string continueDataTag = "temp01";

    public LangType crntLang;

    /// <summary>
    /// Slot the next save writes to; it moves on as soon as a save starts.
    /// </summary>
    private int crntSlot = 0;
    Coroutine cSaveAllData = null;
    Coroutine cLoadAllData = null;
    /// <summary>
    /// True from the start of saveAllData until its last step; safeSave refuses to start while it
    /// is set.
    /// </summary>
    bool nowSaving = false;

    [SerializeField] bool isReviewed = false;//レビュー済みならTrue

    void Start() {
    }

    public void startAutoSave() {
        // Tries a save every 10 seconds; a tick that arrives while a save is still running is
        // skipped by safeSave.
        Observable.Interval(TimeSpan.FromSeconds(10)).Subscribe(_ => {
            safeSave();
        });
    }

    public bool safeSave() {
        if (nowSaving ) {
            return false;
        }

        // StartCoroutine runs saveAllData up to its first yield right away, so nowSaving is
        // already true when this returns.
        cSaveAllData = StartCoroutine(saveAllData(crntSlot));
        // The slot advances while the coroutine keeps its own copy, e.g. a save to slot 0 leaves
        // crntSlot at 1 for the next save.
        tChangeSlot();   

        return true;
    }

    public void loadLatest() {
        int lastSlot = 0;
        long lastTimeStamp = 0;
        long crntTimeStamp = 0;
        // Keeps the strictly greatest stamp, so ties keep the earlier slot and all-zero stamps
        // fall back to slot 0; e.g. stamps 100, 300, 200 pick slot 1.
        for (int i = 0; i < saveTags.Length; i++) {
            crntTimeStamp = tGetTimeStamp(i);
            if (lastTimeStamp < crntTimeStamp) {
                lastTimeStamp = crntTimeStamp;
                lastSlot = i;
            }
        }

        cLoadAllData = StartCoroutine(loadAllData(lastSlot));
        crntSlot = lastSlot;

        // Moves past the loaded slot so the next save does not overwrite the newest data, e.g.
        // loading slot 2 sends the next save to slot 0.
        tChangeSlot();
    }
    private IEnumerator saveAllData( int slot ) {
        nowSaving = true;

        float duration = Time.realtimeSinceStartup;

        // The stamp is zeroed before writing, so a save cut off before tSaveTimeStamp leaves 0,
        // which loadLatest never prefers over a finished slot.
        tInitTimeStamp(slot);

        yield return tSaveArray(slot, "pzlFlg", DataMgr.Instance.pzlFlg);
        yield return tSaveArray(slot, "hintFlg", DataMgr.Instance.hintFlg);
        yield return tSaveData(slot, "compFlg", DataMgr.Instance.compFlg);



        // Waits one frame before the completing timestamp is written.
        yield return null;

        tSaveTimeStamp(slot);

        duration = Time.realtimeSinceStartup - duration;
        nowSaving = false;
    }
    private IEnumerator loadAllData(int slot = 0) {

        float duration = Time.realtimeSinceStartup;

        // The loads fill DataMgr's existing arrays element by element instead of replacing them.
        yield return tLoadArray(slot, "pzlFlg", DataMgr.Instance.pzlFlg);
        yield return tLoadArray(slot, "hintFlg", DataMgr.Instance.hintFlg);
        // A missing compFlg entry resets it to false.
        tLoadData(slot, "compFlg", out DataMgr.Instance.compFlg, false);


        // The language setting comes from the shared file, so it is reapplied on every slot load.
        loadLangSetting();

        duration = Time.realtimeSinceStartup - duration;
        Debug.Log("<color=blue>SLOT" + slot + " LOADED!!! </color> " + duration.ToString("0.00000"));

        yield return null;

        // After one more frame, completion is signalled through GameMgr's isLoaded property.
        reflectDBData();
    }

    public void reflectDBData() {
        GameMgr.Instance.isLoaded.Value = true;
    }
    public void deleteSaveData(int slot) {
        // Out-of-range slots are logged and ignored.
        if (slot < 0 || saveTags.Length <= slot) {
            Debug.Log("wrong slot:" + slot);
            return;
        }
        Debug.Log("delete slot:" + slot);
        ES2.Delete(saveTags[slot]);
    }
    public void deleteAllSaveData() {
        for (int i = 0; i < saveTags.Length; i++) {
            deleteSaveData(i);
        }

        // Removes the shared settings file as well as every slot.
        ES2.Delete(settingSaveTag);
    }

    public void saveIAPdata() {
    }
    public void loadIAPdata() {
    }

    /// <summary>
    /// 言語が選択された際に行われる言語切り替えのメソッド
    /// </summary>
    /// <param name="langIndex"></param>
    public void changeLang(int langIndex) {
        // The index is converted to LangType and written to storage at once.
        crntLang = UtilityMgr.IntToEnum<LangType>(langIndex);

        SaveMgr.Instance.saveLangSetting(crntLang);
    }

    public void saveLangSetting( LangType lType ) {
        tSaveCommonData(settingSaveTag, "crntLang", lType);
    }

    public void loadLangSetting() {
        // Falls back to ja when no language has been stored.
        tLoadCommonData(settingSaveTag, "crntLang", out crntLang, LangType.ja);
    }


    public int getLangIndex() {
        return (int)crntLang;
    }


    //sound volume setting
    public void saveVolumeSetting() {
        tSaveCommonData(settingSaveTag, "bgmVol", AudioMgr.Instance.bgmVol);
        tSaveCommonData(settingSaveTag, "sfxVol", AudioMgr.Instance.sfxVol);
    }
    public void loadVolumeSetting() {
        // Defaults of 0.2 and 0.4 are written into AudioMgr when nothing is stored.
        tLoadCommonData(settingSaveTag, "bgmVol",out AudioMgr.Instance.bgmVol, 0.2f );
        tLoadCommonData(settingSaveTag, "sfxVol",out AudioMgr.Instance.sfxVol, 0.4f );
    }

    public void saveReviewFlag( bool reviewed = true) {
        isReviewed = reviewed;
        tSaveCommonData(settingSaveTag, "isReviewed", isReviewed );
    }
    public bool getReviewFlag() {
        // Reads storage on every call, overwriting the serialized field.
        tLoadCommonData(settingSaveTag, "isReviewed", out isReviewed, false );
        return isReviewed;
    }
    #region private methods  

    /// <summary>
    /// Cycles 0, 1, 2, 0 over the slot array.
    /// </summary>
    private void tChangeSlot() {
        crntSlot++;
        if (crntSlot >= saveTags.Length) {
            crntSlot = 0;
        }
    }
    private IEnumerator tSaveData<T>(int slot, string tag, T data) {
        //全く同じタグを使うと上書きされるので、?tag=で区別してセーブ
        ES2.Save(data, saveTags[slot] + "?tag=" + tag);
        yield return null;
    }
    /// <summary>
    /// Returns false and yields defaultValue when the key is absent.
    /// </summary>
    private bool tLoadData<T>(int slot, string tag, out T data, T defaultValue) {
        if (ES2.Exists(saveTags[slot] + "?tag=" + tag)) {
            data = ES2.Load<T>(saveTags[slot] + "?tag=" + tag);
            return true;
        }
        data = defaultValue;
        return false;
    }

    private IEnumerator tSaveRxData<T>(int slot, string tag, ReactiveProperty<T> data) {
        ES2.Save(data.Value, saveTags[slot] + "?tag=" + tag);
        yield return null;
    }
    //ゲームの起動時、最初のセーブのタイミングで全スロットにデータが存在することを保証するためのセーブメソッド
    private void tSaveRxDataToAllSlot<T>(string tag, ReactiveProperty<T> data) {
        T value = data.Value;
        for (int slot = 0; slot < saveTags.Length; slot++) {
            ES2.Save(value, saveTags[slot] + "?tag=" + tag);
        }
    }

    private IEnumerator tLoadRxData<T>(int slot, string tag, ReactiveProperty<T> data, T defaultValue) {
        if (ES2.Exists(saveTags[slot] + "?tag=" + tag)) {
            data.Value = ES2.Load<T>(saveTags[slot] + "?tag=" + tag);
        } else {
            data.Value = defaultValue;
        }
        yield return null;
    }

    private IEnumerator tSaveList<T>(int slot, string tag, List<T> data) {
        ES2.Save(data, saveTags[slot] + "?tag=" + tag);
        yield return null;
    }

    /// <summary>
    /// The target list is cleared first, so a missing key leaves it empty.
    /// </summary>
    private IEnumerator tLoadList<T>(int slot, string tag, List<T> data) {
        data.Clear();
        List<T> rListData = new List<T>();
        if (ES2.Exists(saveTags[slot] + "?tag=" + tag)) {
            rListData = ES2.LoadList<T>(saveTags[slot] + "?tag=" + tag);
            data.AddRange(rListData);
        }
        yield return null;
    }

    private IEnumerator tSaveArray<T>(int slot, string tag, T[] data) {
        ES2.Save(data, saveTags[slot] + "?tag=" + tag);
        yield return null;
    }

    /// <summary>
    /// Copies into the caller's array; a stored array longer than the target throws, a shorter one
    /// leaves the tail unchanged.
    /// </summary>
    private IEnumerator tLoadArray<T>(int slot, string tag, T[] data) {
        if (ES2.Exists(saveTags[slot] + "?tag=" + tag)) {
            T[] dataArray = ES2.LoadArray<T>(saveTags[slot] + "?tag=" + tag);
            for (int i = 0; i < dataArray.Length; i++) {
                data[i] = dataArray[i];
            }
        }
        yield return null;
    }

    private IEnumerator tSaveDictionary<Tkey, Tval>(int slot, string tag, Dictionary<Tkey, Tval> data) {
        ES2.Save(data, saveTags[slot] + "?tag=" + tag);
        yield return null;
    }

    /// <summary>
    /// Adds to the existing dictionary without clearing it, so a key already present makes Add
    /// throw.
    /// </summary>
    private IEnumerator tLoadDictionary<Tkey, Tval>(int slot, string tag, Dictionary<Tkey, Tval> data) {
        if (ES2.Exists(saveTags[slot] + "?tag=" + tag)) {
            foreach (KeyValuePair<Tkey, Tval> pair in ES2.LoadDictionary<Tkey, Tval>(saveTags[slot] + "?tag=" + tag)) {
                data.Add(pair.Key, pair.Value);
            }
        }
        yield return null;
    }


    private void tSaveReactiveArray<T>(int slot, string tag, ReactiveProperty<T>[] data) {
        T[] dArr = new T[data.Length];
        for (int i = 0; i < data.Length; i++) {
            dArr[i] = data[i].Value;
        }
        ES2.Save(dArr, saveTags[slot] + "?tag=" + tag);
    }

    /// <summary>
    /// Returns true after assigning each element from storage; otherwise sets every element to the
    /// single default and returns false.
    /// </summary>
    private bool tLoadReactiveArray<T>(int slot, string tag, ReactiveProperty<T>[] data, T defaultValue) {
        if (ES2.Exists(saveTags[slot] + "?tag=" + tag)) {
            T[] dataArray = ES2.LoadArray<T>(saveTags[slot] + "?tag=" + tag);
            for (int i = 0; i < data.Length; i++) {
                data[i].Value = dataArray[i];
            }
            return true;
        } else {
            Debug.Log(tag + " data not exists.");
            for (int i = 0; i < data.Length; i++) {
                data[i].Value = defaultValue;
            }
        }
        return false;
    }

    /// <summary>
    /// Same as above but with per-element defaults, so defaultValue needs at least data.Length
    /// entries.
    /// </summary>
    private bool tLoadReactiveArray<T>(int slot, string tag, ReactiveProperty<T>[] data, T[] defaultValue) {
        if (ES2.Exists(saveTags[slot] + "?tag=" + tag)) {
            T[] dataArray = ES2.LoadArray<T>(saveTags[slot] + "?tag=" + tag);
            for (int i = 0; i < data.Length; i++) {
                data[i].Value = dataArray[i];
            }
            return true;
        } else {
            Debug.Log(tag + " data not exists.");
            for (int i = 0; i < data.Length; i++) {
                data[i].Value = defaultValue[i];
            }
        }
        return false;
    }


    /// <summary>
    /// 時間計測開始時
    /// </summary>
    /// <param name="slot"></param>
    private void tInitTimeStamp( int slot) {
        string tagTS = "timeStamp";
        ES2.Save(0L, saveTags[slot] + "?tag=" + tagTS);
    }

    /// <summary>
    /// セーブ時に記録
    /// </summary>
    /// <param name="slot"></param>
    private void tSaveTimeStamp(int slot) {
        string tagTS = "timeStamp";
        ES2.Save(tGetCrntTime(), saveTags[slot] + "?tag=" + tagTS);
    }
    /// <summary>
    /// Returns 0 for a bad slot or a missing stamp, the same value an unfinished save leaves, so
    /// loadLatest ranks all three as oldest.
    /// </summary>
    public long tGetTimeStamp( int slot ) {
        if (slot < 0 || saveTags.Length <= slot) {
            Debug.Log("wrong slot:" + slot);
            return 0;
        }
        string tagTS = "timeStamp";
        long timeStamp = 0;
        if (ES2.Exists(saveTags[slot] + "?tag=" + tagTS)) {
            timeStamp = ES2.Load<long>(saveTags[slot] + "?tag=" + tagTS);
        } else {
            return 0;
        }
        return timeStamp;
    }

    public void debugIdleStartTime( long rewind) {
        // Stores a start time shifted back by rewind seconds, e.g. rewind 3600 records a time one
        // hour ago.
        long crntTime = tGetCrntTime();

        tSaveCommonData(settingSaveTag, "idleTime", crntTime- rewind);
    }

    #region common save

    /// <summary>
    /// すべてのスロットで共通の情報をセーブ(アプリ設定など)
    /// /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="tag"></param>
    /// <param name="data"></param>
    private void tSaveCommonData<T>(string fileName, string tag, T data) {
        // Shared entries use the given file name instead of a slot name, with the same "?tag=" key
        // form.
        ES2.Save(data, fileName + "?tag=" + tag);
    }

    //上記で保存した情報をロード
    private bool tLoadCommonData<T>(string fileName, string tag, out T data, T defaultValue) {
        if (ES2.Exists(fileName + "?tag=" + tag)) {
            data = ES2.Load<T>(fileName + "?tag=" + tag);
            return true;
        }
        data = defaultValue;
        return false;
    }

    private void tSaveCommonList<T>(string fileName, string tag, List<T> data ) {
        ES2.Save(data, fileName + "?tag=" + tag);
    }

    private void tLoadCommonList<T>( string fileName, string tag, List<T> data) {
        data.Clear();
        List<T> rListData = new List<T>();
        if (ES2.Exists(fileName + "?tag=" + tag)) {
            rListData = ES2.LoadList<T>(fileName + "?tag=" + tag);
            data.AddRange(rListData);
        }
    }

    #endregion save

    //debug
    public void referRxSaveData<T>( string tag) {
        // Builds one log line per slot, showing the stored value or "not exist.".
        string log = tag + "\n";
        for (int i = 0; i < saveTags.Length; i++) {
            log += "slot" + i + " : ";
            if (ES2.Exists(saveTags[i] + "?tag=" + tag)) {
                T val = ES2.Load<T>(saveTags[i] + "?tag=" + tag);
                log += val;
            } else {
                log += "not exist.";
            }
            log += "\n";
        }
        Debug.Log(log);
    }
    #endregion

    public long tGetCrntTime() {
        // The cast drops fractional seconds.
        return (long)(DateTime.Now - UnixEpoch).TotalSeconds;
    }
}
