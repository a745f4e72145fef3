/*
 * Enlarges the object to originalSize times pressedSize when a pointer goes down, and scales it
 * back on release or exit. Only the release asks AudioMgr for the click sound.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class BtnAnim : MonoBehaviour, IPointerDownHandler, IPointerExitHandler, IPointerUpHandler
{
    public float pressedSize = 1.1f;
    public Vector3 originalSize = Vector3.one;

    float duration;

    public void OnPointerDown(PointerEventData eventData)
    {
        // The zero duration makes the enlargement immediate.
        transform.DOScale(originalSize * pressedSize, 0f);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        SingletonMonoBehaviour<AudioMgr>.Instance.requestBtnClick();
        transform.DOScale(originalSize, duration);
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        transform.DOScale(originalSize, duration);
    }

}
