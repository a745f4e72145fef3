/*
 * Drives a two-layer stat bar: frontBar shows the current value and rearBar is a trailing layer
 * whose fill color marks a gain or a loss. Without tweening, both sliders jump together. With
 * tweening, one bar eases to the new value over easeSpd seconds while the other snaps.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class StatsBarCtrl : MonoBehaviour
{
    public Slider rearBar;
    public Image rearFill;
    public Slider frontBar;
    public TextMeshProUGUI infoTMP;

    [Range(0.1f, 1)]
    public float easeSpd = 0.4f;

    public Color incCol = new Color(0, 1, 0, 0.5f);
    public Color decCol = new Color(1, 0, 0, 0.5f);

    public void setMaxVal(float max)
    {
        frontBar.maxValue = max;
        rearBar.maxValue = max;
    }

    /// <summary>
    /// The max is set first, so a crnt above the old max is not clamped by it.
    /// </summary>
    public void setVal(float crnt, float max)
    {
        frontBar.maxValue = max;
        rearBar.maxValue = max;

        frontBar.value = crnt;
        rearBar.value = crnt;
    }

    public void setCrntVal(float crnt, bool withTween = false)
    {
        if (!withTween)
        {
            frontBar.value = crnt;
            rearBar.value = crnt;
            return;
        }

        // Finishing running tweens first makes frontBar.value the last target, so the comparison
        // below sees settled values.
        frontBar.DOComplete();
        rearBar.DOComplete();

        // For example, going from 50 to 80, rear jumps to 80 in incCol and front eases up. Going
        // from 80 to 50, front drops and rear eases down in decCol.
        if (crnt > frontBar.value)
        {
            rearFill.color = incCol;

            rearBar.value = crnt;
            frontBar.DOValue(crnt, easeSpd).SetEase(Ease.InCubic);
        }
        else
        {
            rearFill.color = decCol;

            frontBar.value = crnt;
            rearBar.DOValue(crnt, easeSpd).SetEase(Ease.InCubic);
        }
    }

    public void setInfo(string info)
    {
        if (infoTMP!=null)
        {
            infoTMP.SetText(info);
        }
    }
    
    [ContextMenu("setIncColor")]
    public void setIncColor()
    {
        rearFill.color = incCol;
    }

    [ContextMenu("setDecColor")]
    public void setDecColor()
    {
        rearFill.color = decCol;
    }

    [ContextMenu("ResetInspector")]
    public void resetInspector()
    {
        // This expects children named rBar, fBar and infoTMP, with the fill image under rBar/Fill
        // Area/Fill.
        rearBar = transform.Find("rBar").GetComponentInChildren<Slider>();
        rearFill = transform.Find("rBar/Fill Area/Fill").GetComponentInChildren<Image>();
        frontBar = transform.Find("fBar").GetComponentInChildren<Slider>();
        infoTMP = transform.Find("infoTMP").GetComponentInChildren<TextMeshProUGUI>();
    }
}
