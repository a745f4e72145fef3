/*
 * Plays background music and sound effects and keeps both volumes in step with two optional UI
 * sliders. A music change fades the single music source to silence with DOTween before the new
 * clip starts. Most effect requests go through a Rx subject that drops repeats arriving within 16
 * ms. Effects play on the first idle source in a pool. Start wires the sliders, has SaveMgr load
 * the volume setting, then copies bgmVol and sfxVol into the sliders.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UniRx;
using UniRx.Triggers;
using System;
using System.Collections.Generic;

public class AudioMgr : SingletonMonoBehaviour<AudioMgr>
{
    // Audio Clips------------------------------
    [Header("Audio Clips")]
    [SerializeField] AudioClip[] bgms;
    /// <summary>
    /// requestSfx casts SfxType to int and indexes this array, so each clip must sit at its enum
    /// value.
    /// </summary>
    [EnumLabel(typeof(SfxType))]
    [SerializeField] AudioClip[] sounds;

    // Audio Sources------------------------------
    [Header("Audio Sources")]
    [SerializeField] AudioSource bgmAS;
    /// <summary>
    /// The pool's size is the most effects that can sound at once, since playSfx picks only idle
    /// sources.
    /// </summary>
    [SerializeField] List<AudioSource> soundASs = new List<AudioSource>();

    // Other Settings------------------------------
    [Range(0.0f, 1.0f)]
    public float bgmVol = 0.5f;
    [Range(0.0f, 1.0f)]
    public float sfxVol = 0.5f;

    [SerializeField]
    [Range(0.0f, 1.0f)]
    private float fadeTime = 0.4f;

    // Properties------------------------------
    [SerializeField] public int crntBgm = 0;
    [SerializeField] public int crntSound = 0;

    public Slider bgmSlider;
    public Slider sfxSlider;

    /// <summary>
    /// Carries throttled requestSfx calls to the ThrottleFirst subscription made in Start.
    /// </summary>
    private Subject<int> sfxSbj = new Subject<int>();

    // Unity Event Functions------------------------------
    void Start()
    {
        // 複数発生させない用
        sfxSbj.ThrottleFirst(TimeSpan.FromMilliseconds(16d)).Subscribe(x => playSfx(x));

        // 音量Sliderを設定
        if (bgmSlider != null)
        {
            // Value changes apply the volume live, while saving waits for pointer up, so a drag
            // saves once instead of at every step.
            bgmSlider.OnValueChangedAsObservable().Subscribe(x => changeBgmVol(x));
            bgmSlider.OnPointerUpAsObservable().Subscribe(x => saveBgmVol());
        }
        if (sfxSlider != null)
        {
            sfxSlider.OnValueChangedAsObservable().Subscribe(x => changeSfxVol(x));
            sfxSlider.OnPointerUpAsObservable().Subscribe(x => saveSfxVol());
        }

        // 保存済みの音量を読み込んでSliderに反映
        SingletonMonoBehaviour<SaveMgr>.Instance.loadVolumeSetting();
        // Runs after the load so the sliders show the loaded values.
        setSliders();
    }


    // Public Methods------------------------------
    public void playBGM(int bgmID, bool force = false)
    {
        // A repeat of the playing ID is ignored unless force is set; startGame passes force
        // because crntBgm already starts at 0.
        if (crntBgm != bgmID || force)
        {
            crntBgm = bgmID;

            if (bgms.Length <= bgmID)
            {
                Debug.Log("wrong bgmID");
                return;
            }

            // フェードしてから再生
            bgmAS.DOFade(0, fadeTime).OnComplete(() =>
            {
                // The clip is swapped only when the fade completes, and the volume is reset to
                // bgmVol because the fade left it at zero.
                bgmAS.clip = bgms[bgmID];
                bgmAS.volume = bgmVol;
                bgmAS.Play();
            });

        }
    }

    // BGM止める
    public void stopBGM()
    {
        // フェードしてから止める
        bgmAS.DOFade(0, fadeTime).OnComplete(() =>
        {
            // The volume goes back to bgmVol after the fade so the next Play is audible.
            bgmAS.volume = bgmVol;
            bgmAS.Stop();
        });


    }

    // SEを流す(番号指定…直接指定は使わないかも)
    public void requestSfx(int sfxIndex, bool withThrottle = true)
    {
        // ThrottleFirst lets the first index through and drops the rest within 16 ms, e.g.
        // requests at 0 ms and 10 ms give one sound; the else branch plays every call.
        if (withThrottle)
        {
            sfxSbj.OnNext(sfxIndex);
        }
        else
        {
            playSfx(sfxIndex);
        }
    }

    // SEを流す(Enum指定)
    public void requestSfx(SfxType sfxType, bool withThrottle = true)
    {
        requestSfx((int)sfxType, withThrottle);
    }

    // ボタンクリック
    public void requestBtnClick()
    {
        requestSfx(SfxType.BtnClick);
    }


    // Private Methods------------------------------
    private void playSfx(int soundIndex)
    {
        // Negative or too-large indices are logged and ignored.
        if (soundIndex < 0 || sounds.Length <= soundIndex)
        {
            Debug.Log("wrong index:" + soundIndex);
            return;
        }

        // 空いてるSourceから流す
        foreach (AudioSource s in soundASs)
        {
            // If every source is busy, the loop ends and the effect is dropped with no log.
            if (!s.isPlaying)
            {
                s.volume = sfxVol;
                s.PlayOneShot(sounds[soundIndex]);
                return;
            }
        }
    }

    #region 音量
    // BGM音量を変更
    public void changeBgmVol(float vol)
    {
        bgmVol = vol;
        bgmAS.volume = bgmVol;
    }

    // SE音量を変更
    public void changeSfxVol(float vol)
    {
        sfxVol = vol;
        // 鳴ってるやつに適用
        foreach (AudioSource s in soundASs)
        {
            // This also changes sources that are idle; playSfx sets the volume again before each
            // one-shot, which plays at the source volume alone.
            s.volume = sfxVol;
        }
    }

    public void saveBgmVol()
    {
        SingletonMonoBehaviour<SaveMgr>.Instance.saveVolumeSetting();
    }

    public void saveSfxVol()
    {
        SingletonMonoBehaviour<SaveMgr>.Instance.saveVolumeSetting();
        // Plays the click right after saving, at the new effect volume.
        requestSfx(SfxType.BtnClick);
    }

    public void setSliders()
    {
        if (sfxSlider != null)
        {
            // Setting value fires the slider's change event when the value differs, which runs the
            // change methods wired in Start.
            sfxSlider.value = sfxVol;
        }

        if (bgmSlider != null)
        {
            bgmSlider.value = bgmVol;
        }
    }

    #endregion

}
