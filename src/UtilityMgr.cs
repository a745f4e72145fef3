/*
 * Collects static helpers for damage, dice rolls, saturating sums, weighted picks, enum
 * conversion, time text, child collection, grid neighbors and network checks. It also has one
 * instance method, getLang, reached through the singleton Instance.
 */
using DG.Tweening;
using Google2u;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UtilityMgr : SingletonMonoBehaviour<UtilityMgr> 
{
    public static int maxDmgNum = 99999;

    public static void QuitApp() { Application.Quit(); }

    public static int CalcDmg(float ATK, float DEF, int atkerLv = 1) {
        // For example, ATK 100 and DEF 40 give 200 - 20 = 180, scaled by 0.89 to 1.11 into 160.2
        // to 199.8, then rounded. Results below 1 become 1, and results above maxDmgNum become
        // maxDmgNum.
        float baseDmg = (ATK * 2) - (DEF * 0.5f);
        float minDmg = 1;

        return Mathf.RoundToInt(Mathf.Clamp(baseDmg * UnityEngine.Random.Range(0.89f, 1.11f), minDmg, maxDmgNum));
    }

    public static int RollDice(int maxValue) {
        // The integer Range excludes its upper bound, hence the +1: RollDice(6) yields 1 to 6.
        return UnityEngine.Random.Range(1, maxValue + 1);
    }

    public static int SumInt(int val1, int val2)
    {
        // Saturates at MaxValue on overflow, and at MinValue below it.
        try
        {
            return checked(val1 + val2);
        }
        catch
        {
            // Overflow needs both operands to share a sign, so val2's sign alone tells which bound
            // was crossed. For example, int.MaxValue + 1 gives int.MaxValue.
            return val2 < 0 ? int.MinValue : int.MaxValue;
        }
    }

    public static long SumLong(long val1, long val2)
    {
        try
        {
            return checked(val1 + val2);
        }
        catch
        {
            return val2 < 0 ? long.MinValue : long.MaxValue;
        }
    }

    public static string CreateGUID()
    {
        return System.Guid.NewGuid().ToString();
    }

    public static int GetWeightedIndex(List<float> probs, int offset = 0)
    {
        float totalProb = 0;
        for (int j = 0; j < probs.Count; j++)
        {
            totalProb += probs[j];
        }

        // The roll is reduced by each weight until it falls inside one. With weights [1, 3] and a
        // roll of 2.5, index 0 is skipped and index 1 is picked.
        var randomVal = UnityEngine.Random.value * totalProb;
        for (int i = 0; i < probs.Count; i++)
        {
            if (randomVal < probs[i])
            {
                return i + offset;
            }

            randomVal -= probs[i];
        }

        // This is reached only when no weight caught the roll, such as when Random.value is
        // exactly 1.
        return probs.Count - 1 + offset; //0 or something wrong
    }

    public static T StrToEnum<T>(string str)
    {
        try
        {
            // Parsing is case-sensitive. An unknown name logs an error and yields the value whose
            // underlying number is 0.
            return (T)Enum.Parse(typeof(T), str);
        }
        catch
        {
            Debug.LogError(str + " does not exist in " + typeof(T));
            return (T)Enum.ToObject(typeof(T), 0);
        }
    }

    public static T IntToEnum<T>(int num)
    {
        try
        {
            // ToObject does not check that the number names a member, so undefined numbers come
            // back as they are.
            return (T)Enum.ToObject(typeof(T), num);
        }
        catch
        {
            Debug.LogError(num + " cannot convert to " + typeof(T));
            return (T)Enum.ToObject(typeof(T), 0);
        }
    }

    public static T GetRandomEnum<T>()
    {
        int len = Enum.GetNames(typeof(T)).Length;
        // The random index is used directly as the value, which matches a member only when the
        // values run from 0 to count-1.
        int randIndex = UnityEngine.Random.Range(0, len);

        return (T)Enum.ToObject(typeof(T), randIndex);
    }

    public static string GetTimeStr(int time, bool withSec = false) {
        string rStr = "{0}h {1}m";
        if (withSec) {
            rStr += " {2}s";
        }
        // For example, 3725 seconds is 1 hour, 2 minutes and 5 seconds, shown as 1h 02m or 1h 02m
        // 05s. Without withSec, the seconds argument is ignored.
        return string.Format(rStr, time/3600, (time % 3600 / 60).ToString("00"), (time % 3600 % 60).ToString("00"));
    }

    public static void SetAllChildToList<T>(Transform parent, List<T> list)
    {
        list.Clear();

        // Iterating a Transform visits direct children only. This version clears the list first,
        // unlike AddAllChildToList, which appends.
        foreach (Transform child in parent)
        {
            if (child.GetComponent<T>() != null)
            {
                list.Add(child.GetComponent<T>());
            }
        }

        Debug.Log(parent.name + ":" + list.Count);
    }

    public static void AddAllChildToList<T>(Transform parent, List<T> list)
    {
        foreach (Transform child in parent)
        {
            if (child.GetComponent<T>() != null)
            {
                list.Add(child.GetComponent<T>());
            }
        }

        Debug.Log(parent.name + ":" + list.Count);
    }

    public static void SetAllChildToList<T>(List<Transform> parents, List<T> list)
    {
        list.Clear();

        // Interleaves by child index: the first child of every parent, then each second child,
        // skipping parents that have run out. Children lacking T still add an entry.
        int maxCount = parents.Max(x => x.childCount);
        for (int i = 0; i < maxCount; i++)
        {
            for (int j = 0; j < parents.Count; j++)
            {
                if (i < parents[j].childCount)
                {
                    list.Add(parents[j].GetChild(i).GetComponent<T>());
                }
            }
        }
    }

    public static int GetNeighborTile(int row, int clm, int originIndex, int dirType)
    {
        int neighborTileIndex = -1;
        // Tiles are numbered row by row, clm per row. For example, with row 3, clm 4 and index 7,
        // right gives -1 because 7 % 4 = 3 is the last column, and down gives 11. An unknown
        // dirType returns -1.
        switch (dirType)
        {
            case 0: // up
                {
                    if (originIndex - clm >= 0)
                    {
                        neighborTileIndex = originIndex - clm;
                    }
                    break;
                }
            case 1: // right
                {
                    if ((originIndex % clm) < clm - 1)
                    {
                        neighborTileIndex = originIndex + 1;
                    }
                    break;
                }
            case 2: // down
                {
                    if (originIndex + clm < (row * clm))
                    {
                        neighborTileIndex = originIndex + clm;
                    }
                    break;
                }
            case 3: // left
                {
                    if ((originIndex % clm) > 0)
                    {
                        neighborTileIndex = originIndex - 1;
                    }
                    break;
                }
        }
        return neighborTileIndex;
    }

    public static GameObject FindDeep(GameObject parent, string name)
    {
        // Passing true includes inactive objects, and parent itself is also checked. The first
        // name match is returned.
        Transform[] trs = parent.GetComponentsInChildren<Transform>(true);
        foreach (Transform t in trs)
        {
            if (t.name == name)
            {
                return t.gameObject;
            }
        }
        return null;
    }

    public static bool CheckInternet()
    {
        bool connect = false;
        switch (Application.internetReachability)
        {
            case NetworkReachability.NotReachable:
                {
                    connect = false;
                    break;
                }
            case NetworkReachability.ReachableViaCarrierDataNetwork:
                {
                    connect = true;
                    break;
                }
            case NetworkReachability.ReachableViaLocalAreaNetwork:
                {
                    connect = true;
                    break;
                }
        }
        return connect;
    }

    public string getLang(string id)
    {
        // Picks the row's column for the current language saved in SaveMgr. When LangDB has no row
        // for the id, the id itself is returned.
        if (LangDB.Instance.GetRow(id) != null)
        {
            return LangDB.Instance.GetRow(id)._lang[(int)SingletonMonoBehaviour<SaveMgr>.Instance.crntLang];
        }

        return id;
    }
}
