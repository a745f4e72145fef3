/*
 * Singleton sprite lookup in which each getter passes one inspector-assigned array to tGetSpr. For
 * an out-of-range index, tGetSpr logs it and returns emptySpr instead of throwing. SpriteList
 * pairs a sprite array with a label.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using UniRx.Triggers;
using DG.Tweening;

public class SprMgr : SingletonMonoBehaviour<SprMgr>
{
    //全体
    public Sprite assetSprSheet;
    public Sprite[] assetSpr;
    public Sprite itemSprSheet;
    public Sprite[] itemSpr;
    public Sprite[] rewardSpr;
    public Sprite[] enemySpr;

    //sprが存在しないとき置き換えるもの
    public Sprite emptySpr;

    public Sprite getAssetSpr(int id)
    {
        return tGetSpr(assetSpr, id);
    }
    public Sprite getItemSpr(int id)
    {
        return tGetSpr(itemSpr, id);
    }
    public Sprite getRewardSpr(int id)
    {
        return tGetSpr(rewardSpr, id);
    }
    public Sprite getEnemySpr(int id)
    {
        return tGetSpr(enemySpr, id);
    }
    public Sprite tGetSpr(Sprite[] sprList, int index)
    {
        // With 5 sprites, index 5 or -1 fails this test and yields emptySpr, while 0 to 4 return
        // the stored sprite.
        if ((index < 0) || (sprList.Length <= index))
        {
            Debug.Log("wrong sprite index:" + index);
            return emptySpr;
        }
        return sprList[index];
    }
}

//インスペクタに表示するためのクラス。listNameが自動的に更新される
[System.Serializable]
public class SpriteList
{
    public string listName;
    public Sprite[] List;
    public SpriteList(string listName, Sprite[] list)
    {
        // The array length is appended to the label, so "enemy" with 3 sprites becomes "enemy 3".
        this.listName = listName + " " + list.Length;
        List = list;
    }
}
