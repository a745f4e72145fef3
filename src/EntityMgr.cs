/*
 * Spawns effect and popup prefabs under fixed parent transforms and converts positions between
 * world space, screen space and the canvas. Effect and popup creation use the positioned
 * tInstantiatePrefab. It parents the new object without keeping its world position and then sets
 * localPosition, so the given position is local to Fx or Popups. Every conversion projects through
 * mainCam.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using System.Linq;

public class EntityMgr : SingletonMonoBehaviour<EntityMgr>
{
    // 親
    [Header("Parents")]
    public RectTransform canvas;
    public Transform Popups;
    public Transform Fx;

    // プレハブ
    [Header("Prefabs")]
    public List<GameObject> fxPrefabs;
    public GameObject popupTMPPrefab;

    // 画面系
    public Camera mainCam;          // メイン描画


    // エフェクト生成(ワールド座標)
    public void createFx(int index, Vector3 pos)
    {
        // An invalid effect index is ignored.
        if (index < 0 || fxPrefabs.Count <= index)
        {
            return;
        }

        // The Vector2 cast drops z, so the effect sits at local z 0.
        tInstantiatePrefab("fx" + index, fxPrefabs[index], Fx, (Vector2)pos);
    }

    // エフェクト生成(UGUI座標)
    public void createFxOnUGUI(int index, RectTransform rect)
    {
        if (index < 0 || fxPrefabs.Count <= index)
        {
            return;
        }

        // Projects the UI element to the screen and back onto its own rectangle plane to get a
        // world point.
        Vector3 pos = UGUItoWorldPos(rect);

        tInstantiatePrefab("fx" + index, fxPrefabs[index], Fx, (Vector2)pos);
    }

    // ポップアップ表示
    public void createPopupTMPtoWorld(string str, Vector3 pos, float delay = 0, float size = 0)
    {
        GameObject obj = tInstantiatePrefab("popup", popupTMPPrefab, Popups, (Vector2)pos);
        obj.GetComponent<PopupTMPCtrl>().setPopup(str, delay, size);
    }

    public void createPopupTMPtoCanvas(string str, Vector3 pos, float delay = 0, float size = 0)
    {
        // Converts the world position into canvas-local coordinates before spawning.
        pos = getUguiPosOnTargetWhenCamera(pos, Vector3.zero);
        GameObject obj = tInstantiatePrefab("popup", popupTMPPrefab, Popups, (Vector2)pos);
        obj.GetComponent<PopupTMPCtrl>().setPopup(str, delay, size);
    }

    // Prefab生成
    private GameObject tInstantiatePrefab(string objName, GameObject prefab, Transform parent, Vector3 pos)
    {
        GameObject obj = Instantiate(prefab);
        obj.gameObject.name = objName;
        // With false the local values are kept, so the position set next is relative to the
        // parent.
        obj.transform.SetParent(parent, false);
        obj.transform.localPosition = pos;
        return obj;
    }

    // Prefab生成(座標指定なし・TMP用)
    private GameObject tInstantiatePrefab(string objName, GameObject prefab, Transform parent)
    {
        GameObject obj = Instantiate(prefab);
        obj.gameObject.name = objName;
        obj.transform.SetParent(parent, false);
        // Reuses the prefab's own local position in place of a given one.
        obj.transform.localPosition = prefab.transform.localPosition;
        return obj;
    }

    // リスト内のGameObjectを削除
    private void tDestroyEntityList(List<GameObject> objList)
    {
        if (objList.Count > 0)
        {
            foreach (GameObject obj in objList)
            {
                Destroy(obj);
            }

            // The list is cleared after the loop, since removing inside a foreach would throw.
            objList.Clear();
        }
    }

    // リスト内の特定のオブジェクトのみを削除
    private void tDestroyObjFromList(List<GameObject> objList, GameObject delObj)
    {
        if (objList.Count > 0)
        {
            foreach (GameObject obj in objList)
            {
                if (delObj == obj)
                {
                    Destroy(obj);
                }
            }
            // Remove takes out only the first matching entry.
            objList.Remove(delObj);
        }
    }


    // UGUI座標取得
    public Vector3 getUguiPosOnTargetWhenOverlay(Vector3 targetPos, Vector3 offset)
    {
        // Returns screen pixels, which match positions under a screen-space overlay canvas.
        return RectTransformUtility.WorldToScreenPoint(mainCam, targetPos + offset);
    }


    public Vector3 getUguiPosOnTargetWhenCamera(Vector3 targetPos, Vector3 offset)
    {
        Vector2 localPos;
        Vector2 screenPos = RectTransformUtility.WorldToScreenPoint(mainCam, targetPos + offset);
        // localPos is in the canvas rectangle's local space, as the popup parent expects.
        RectTransformUtility.ScreenPointToLocalPointInRectangle(canvas, screenPos, mainCam, out localPos);
        return localPos;
    }

    // ワールド座標をUGUIのワールド座標に変換
    private Vector3 UGUItoWorldPos(RectTransform rect)
    {
        Vector2 screenPos = RectTransformUtility.WorldToScreenPoint(mainCam, rect.position);
        Vector3 worldPos = Vector3.zero;
        RectTransformUtility.ScreenPointToWorldPointInRectangle(rect, screenPos, mainCam, out worldPos);
        return worldPos;
    }


}
