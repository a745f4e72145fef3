/*
 * Pages through strList, using testBtns as fixed display slots. The arrow buttons step crntPage
 * with wrap-around, and referAttrList cuts out the entries for that page. updateTestBtns then
 * shows one button per entry, hides the rest and writes a 1-based page label. Only updateMaxPage
 * recomputes maxPage, so it must be called after strList changes and before paging.
 */
using System.Collections.Generic;
using TMPro;
using UniRx;
using UniRx.Triggers;
using UnityEngine;
using UnityEngine.UI;

public class InventoryImpl : MonoBehaviour
{
    public List<TestBtn> testBtns = new List<TestBtn>();
    public List<string> strList = new List<string>();
    public Button LBtn, RBtn;
    public TextMeshProUGUI pageTMP;
    public int crntPage, maxPage;

    void Start()
    {
        for (int i = 0; i < testBtns.Count; i++)
        {
            int num = i;
            testBtns[num].OnClick.Subscribe(x =>
            {
            });
        }

        LBtn.OnClickAsObservable().Subscribe(x =>
        {
            changeCrntPage(-1);
        });

        RBtn.OnClickAsObservable().Subscribe(x =>
        {
            changeCrntPage(+1);
        });
    }

    public List<string> referAttrList(int page, int DispCount)
    {
        int fullCount = strList.Count;
        // For example, with 25 entries and 10 per page, page 2 starts at 20 and its count is
        // clamped to 5, giving entries 20 to 24. Page 3 would start at 30 and return an empty
        // list.
        int startIndex = page * DispCount;
        List<string> r_list = new List<string>();
        if (startIndex < 0 || fullCount <= startIndex)
        {
            return r_list;
        }

        DispCount = Mathf.Clamp(DispCount, 0, fullCount - startIndex);
        if (DispCount == 0)
        {
            return r_list;
        }

        r_list.AddRange(strList.GetRange(startIndex, DispCount));
        return r_list;
    }

    public void updateMaxPage()
    {
        // This is the last zero-based page: 25 entries over 10 slots gives (25-1)/10 = 2. An empty
        // list stays on page 0.
        maxPage = strList.Count == 0 ? 0 : (strList.Count - 1) / testBtns.Count;
    }

    public void changeCrntPage(int num)
    {
        crntPage += num;
        if (crntPage < 0)
        {
            crntPage = maxPage;
        }

        if (crntPage > maxPage)
        {
            crntPage = 0;
        }

        updateTestBtns();
    }

    public void updateTestBtns()
    {
        List<string> attrs = referAttrList(crntPage, testBtns.Count);

        for (int i = 0; i < testBtns.Count; i++)
        {
            if (i < attrs.Count)
            {
                testBtns[i].setBtn();
            }
            else
            {
                testBtns[i].initBtn();
            }
        }

        pageTMP.SetText(string.Format("{0} / {1}", crntPage + 1, maxPage + 1));
    }
}
