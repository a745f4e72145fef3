using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UniRx;
using TMPro;

public class SharePnlCtrl : PnlBase
{
    private string And_App_Url = "https://play.google.com/store/apps/details?id=jp.blogspot.torveria.obakepuzzle";
    private string IOS_App_Url = "https://itunes.apple.com/us/app/obake-puzzle/id1455714568?mt=8";

    public TextMeshProUGUI congratsTMP;
    public Button closeBtn, reviewBtn, tweetBtn;

    void Start()
    {
        closeBtn.OnClickAsObservable().Subscribe(x => {
            closePnl();
        });
        reviewBtn.OnClickAsObservable().Subscribe(x => {
            openReviewURL();
        });
        tweetBtn.OnClickAsObservable().Subscribe(x => {
            openTwitter();
        });

    }

    public override void setPnl()
    {
        congratsTMP.SetText(SingletonMonoBehaviour<UtilityMgr>.Instance.getLang("MSG_GameComp"));
        this.gameObject.SetActive(true);
    }


    private void openReviewURL()
    {
#if UNITY_IOS
        Application.OpenURL(IOS_App_Url);
#else
        Application.OpenURL(And_App_Url);
#endif
    }

    private void openTwitter()
    {
#if UNITY_ANDROID

        string text = SingletonMonoBehaviour<UtilityMgr>.Instance.getLang("TWEET_Congrats");
        Application.OpenURL("http://twitter.com/intent/tweet?text=" + UnityEngine.Networking.UnityWebRequest.EscapeURL(text));

#endif
    }
}
