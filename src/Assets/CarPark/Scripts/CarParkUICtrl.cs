using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using GameDataEditor;

/// <summary>
/// 代表职责：
/// 管理关卡UI控件的变化
/// </summary>
public class CarParkUICtrl : MonoBehaviour
{
    /// <summary>
    /// The game rule.
    /// </summary>
    public CarParkGameRule gameRule;
 
    /// <summary>
    /// 游戏时间
    /// </summary>
    public Text gameTimeText;
 
    /// <summary>
    /// The info text.
    /// </summary>
    public Text infoText;
	/// <summary>
	/// The speed text.
	/// </summary>
	public Text speedText;
 
    /// <summary>
    /// The pause.
    /// </summary>
    public GameObject pause;
 
    /// <summary>
    /// The win.
    /// </summary>
    public GameObject win;
 
    /// <summary>
    /// The fail.
    /// </summary>
    public GameObject fail;

    /// <summary>
    /// 游戏内顾客数量
    /// </summary>
    public Text goodText;

    /// <summary>
    /// 结算界面 星星数量/结算倍率/星星结算粮
    /// </summary>
    public Text starCountText;

    public Text starRatioText;

    public Text starBonusText;

    /// <summary>
    /// 结算界面 游戏时间倍率/精确到秒/结算倍率/结算粮
    /// </summary>
    public Text timeCountText;
    public Text timeRatioText;

    public Text timeBonusText;

    /// <summary>
    /// 结算界面 结算人数/单位结算倍率/结算粮
    /// </summary>
    public Text goodCountText;
    public Text goodRatioText;

    public Text goodBonusText;
    /// <summary>
    /// 结算界面 结算粮总数
    /// </summary>
    public Text totalBonus;

    public Button skipButton;

    public Transform controlButtonsRoot;

    public GameObject blackmask;

    public bool isShowFail;

    public GameObject[] ctrls;

    public float speedScale = 1;

    /// <summary>
    /// 时间记录
    /// </summary>
    public Text bestTime;

    void Start()
    {
        // The black mask covers the first 0.5 seconds of the scene, then it is destroyed.
        Destroy(blackmask, 0.5f);

        FreashCtrl();
    }

    /// <summary>
    /// 打开
    /// </summary>
    public void OpenPause()
    {
        pause.SetActive(true);
        UITween.ShowTween("Pause");
        // This cancels a pending delayed hide from ClosePause, so reopening within 1 second is not
        // hidden by the earlier close.
        DOTween.Kill("ClosePause");
    }
    /// <summary>
    /// 关闭
    /// </summary>
    public void ClosePause()
    {
        FreashCtrl();
        UITween.HideTween("Pause");
        // The id lets OpenPause kill this delayed hide.
        DOVirtual.DelayedCall(1, delegate () { pause.SetActive(false); }).SetId("ClosePause");

    }

    /// <summary>
    /// 使用该方法才能显示失败ctrl
    /// </summary>
    public void OpenFail()
    {
        // The fail panel opens only once, even if a time-out and an accident both call this.
        if (!isShowFail) {
            isShowFail = true;
            DarkTonic.MasterAudio.MasterAudio.PlaySound("Fail");
            fail.SetActive(true);
            UITween.ShowTween("Fail");
        }
      
    }

    /// <summary>
    /// Opens the win.
    /// </summary>
    public void OpenWin()
    {
        win.SetActive(true);
        UITween.ShowTween("win");
    }

    public void FreashCtrl()
    {
        for (int i = 0; i < ctrls.Length; i++)
        {
            ctrls[i].SetActive(false);
        }
        // The saved "CtrlType" value, 0 by default, must be a valid index into ctrls.
        ctrls[PlayerPrefs.GetInt("CtrlType", 0)].SetActive(true);
    }


    public void SetWinInfo(string starCount, string starsRatio, int starsTotalBouns,
        string timeCount, string timeRatio, int timeTotalBouns,
        string goodsCount, string goodsRatio, int goodsTotalBouns)
    {
        starCountText.text = starCount;
        starRatioText.text = starsRatio;
        starBonusText.text = string.Empty + starsTotalBouns;

        timeCountText.text = timeCount;
        timeRatioText.text = timeRatio;
        timeBonusText.text = string.Empty + timeTotalBouns;

        goodCountText.text = goodsCount;
        goodRatioText.text = goodsRatio;
        goodBonusText.text = string.Empty + goodsTotalBouns;

        // The total is the sum of the three bonuses. CarParkGameRule passes 0 for goods, so the
        // total matches the money it adds.
        totalBonus.text = string.Empty + (starsTotalBouns + timeTotalBouns + goodsTotalBouns);
    }

    void Update()
    {
        FreshTime();
        FreshSpeed();
    }

    public void ShowInfo(string info)
    {
        infoText.text = info;
        UITween.ShowTween("ShowInfo");
    }

    /// <summary>
    /// Gets the time string.
    /// </summary>
    /// <returns>The time string.</returns>
    public string GetTimeString(float mtime)
    {

        // The value is truncated to whole minutes and seconds. For example, 125.7 shows as
        // "02:05".
        int minutes = (int)(mtime / 60);
        int seconds = (int)(mtime - (minutes * 60));
        return minutes.ToString("00") + ":" + seconds.ToString("00");
    }

    /// <summary>
    /// Freshs the time.
    /// </summary>
    void FreshTime()
    {
        int minutes = (int)(gameRule.time / 60);
        int seconds = (int)(gameRule.time - (minutes * 60));
        gameTimeText.text = minutes.ToString("00") + ":" + seconds.ToString("00");
    }
	/// <summary>
	/// FreshSpeed
	/// </summary>
	public void FreshSpeed()
	{
		// Velocity in m/s is multiplied by 3.6 to give km/h, then by speedScale, and shown with no
		// decimals.
		speedText.text = (gameRule.userCar.Rigidbody.velocity.magnitude * 3.6f* speedScale).ToString("f0");
	}

    public void SetGoodInfo(int current, int total)
    {
        goodText.text = current.ToString() + "/" + total.ToString();
    }
    /// <returns><c>true</c>, 如果设置成功 <c>false</c> 如果更新失败 </returns>
    /// <param name="targetFlg">If set to <c>true</c> target flg.</param>
    public bool ToggleSkipButton(bool targetFlg)
    {
        // Returns false when no skip button is assigned, and nothing changes.
        bool flag = false;
        if (skipButton != null)
        {
            skipButton.gameObject.SetActive(targetFlg);
            if (controlButtonsRoot != null)
            {
                // The control buttons are shrunk to zero scale while the skip button is shown and
                // restored when it is hidden.
                controlButtonsRoot.localScale = targetFlg ? Vector3.zero : Vector3.one;
            }
            flag = true;
        }
        return flag;
    }
}
