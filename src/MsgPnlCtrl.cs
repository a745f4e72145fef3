/*
 * Shows a message panel that pops in, holds, then drifts away while fading, and finally
 * deactivates itself. A pointer-down on the panel, or a call to hidePnl, jumps straight to that
 * end. Each setPnl forces any running sequence to its end first, then rebuilds the animation from
 * a reset scale and position.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;

public class MsgPnlCtrl : MonoBehaviour, IPointerDownHandler {
    public CanvasGroup thisCG;
    public Transform bgImg;
    public TextMeshProUGUI msgTMP;

    public bool isReversed;
    Sequence fadeInOutSeq;
    Vector2 dir = Vector2.up * 5;

    public void setPnl(string str, float lifeTime = 2, float delay = 0) {
        if (fadeInOutSeq != null) {
            fadeInOutSeq.Kill(true);
        }

        gameObject.SetActive(true);
        bgImg.localPosition = Vector3.zero;
        bgImg.localScale = Vector3.one * 0.1f;

        thisCG.blocksRaycasts = true;
        msgTMP.SetText(str);

        fadeInOutSeq = DOTween.Sequence();

        if (delay > 0) {
            fadeInOutSeq.AppendInterval(delay);
        }

        // The total run is the delay, a 0.2s pop-in (the longer of the joined tweens), lifeTime,
        // then a 0.4s exit. The default lifeTime of 2 gives 2.6s plus the delay.
        fadeInOutSeq
            .Append(bgImg.DOScale(Vector3.one, 0.1f)).Join(thisCG.DOFade(1, 0.2f))
            .AppendInterval(lifeTime)
            .Append(bgImg.DOLocalMove(isReversed ? -dir : dir, 0.4f)).Join(thisCG.DOFade(0, 0.2f))
            .AppendCallback(() => {
                thisCG.blocksRaycasts = false;
                gameObject.SetActive(false);
            });

        fadeInOutSeq.Play();
    }

    public void hidePnl() {
        // Completing with callbacks runs the final callback, so raycast blocking ends and the
        // object deactivates.
        fadeInOutSeq.Complete(true);
    }

    public void OnPointerDown(PointerEventData ped) {
        hidePnl();
    }

    [ContextMenu("ResetInspector")]
    public void resetInspector() {
        thisCG = GetComponent<CanvasGroup>();
        bgImg = transform.Find("bgImg");
        msgTMP = transform.Find("bgImg/msgTMP").GetComponent<TextMeshProUGUI>();
    }

}
