/*
 * Animates a floating text popup that destroys itself when its sequence finishes. setPopup punches
 * the scale, fades the text to 0.3 alpha and slides it by targetPos over one second. setPopupJump
 * instead makes a single jump to a random offset in 0.4 seconds.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;

public class PopupTMPCtrl : MonoBehaviour {

    public TextMeshProUGUI thisTMP;

    float initLifeTime = 1;
    public Vector2 targetPos = Vector2.up * 32;

    public void setPopup(string str, float delay = 0, float fontSize = 0) {
        thisTMP.SetText(str);

        // A fontSize of zero or less keeps the current size.
        if (fontSize>0) {
            thisTMP.fontSize = fontSize;
        }

        Sequence seq = DOTween.Sequence();

        if (delay > 0) {
            seq.AppendInterval(delay);
        }

        seq.Append(transform.DOPunchScale(Vector3.one * 0.5f, 0.2f, 10, 1)).Join(thisTMP.DOFade(0.3f, initLifeTime).SetEase(Ease.InExpo))
            .Join(transform.DOLocalMove(transform.localPosition + (Vector3)targetPos, initLifeTime).SetEase(Ease.OutExpo))
            .OnComplete(() => {
                autoDestroy();
            });

        seq.Play();
    }

    public void setPopupJump(string str, float delay = 0) {
        thisTMP.SetText(str);

        Sequence seq = DOTween.Sequence();

        // The offset has x in [-32, 32] and y in [16, 32], and the jump height below is 1 to 4.
        Vector2 dir = Vector2.up * UnityEngine.Random.Range(16f, 32f);
        dir.x = UnityEngine.Random.Range(-32f, 32f);

        if (delay > 0) {
            seq.AppendInterval(delay);
        }

        seq.Append(transform.DOPunchScale(Vector3.one * 0.5f, 0.2f, 10, 1)).Join(thisTMP.DOFade(0.3f, 0.4f).SetEase(Ease.InExpo))
            .Join(transform.DOLocalJump(transform.localPosition + (Vector3)dir, UnityEngine.Random.Range(1f, 4f),1,0.4f).SetEase(Ease.Linear))
            .OnComplete(() => {
                autoDestroy();
            });

        seq.Play();
    }

    void autoDestroy() {
        // Tweens still running on the transform are finished before the object is destroyed.
        transform.DOComplete();
        Destroy(this.gameObject);
    }

    [ContextMenu("testPopup")]
    public void testPopup() {
        setPopup("popup test " + UnityEngine.Random.Range(0, 100).ToString("000"));
    }
}
