/*
 * Runs one level of the bus parking game: Start loads the level prefab and its data, spawns the
 * passengers and the player's bus, tunes every vehicle, aims the guide arrow at the first stop and
 * starts the star-time watcher. Update counts the timer down while the bus is controllable and
 * fails the level when it reaches zero. NotificationCenter messages drive each stop: ParkComplete
 * locks the bus and sets both passenger flags, the two "Over" handlers clear them, and
 * CheckBusParkMissionComplete advances to the next station only once both flags are clear. When no
 * stops remain it reveals the final point or calls MissionComplete, and ShowWinUI then scores
 * stars from the remaining time, pays money and unlocks the next level.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using GameDataEditor;
using DarkTonic.MasterAudio;
using UnityEngine.UI;

/// <summary>
/// 代表职责:
/// 关卡管理类,
/// 负责:关卡时
/// </summary>
public class CarParkGameRule : MonoBehaviour
{
    /// <summary>
    /// The play control.
    /// </summary>
    public GameObject PlayControl;
    /// <summary>
    /// The follow camera.
    /// </summary>
    public SmoothFollow followCamera;
    /// <summary>
    /// The player.
    /// </summary>
    public GameObject player;
    /// <summary>
    /// The user car.
    /// </summary>
    public RCCCarControllerV2 userCar;
    /// <summary>
    /// The type of the player.
    /// </summary>
    public BusRoadInfo busRoadInfo;

    /// <summary>
    /// Camera names passed to ChangeCameraByName, where nowCameraIndex selects the active one and
    /// CameraNextChange cycles through them.
    /// </summary>
    public string[] cameraList;

    public CarParkUICtrl uiCtrl;

    /// <summary>
    /// Index into cameraList, wrapped back to 0 by CameraNextChange; it is reused to restore the
    /// driving camera after each stop.
    /// </summary>
    public int nowCameraIndex;
    /// <summary>
    /// 首次加载的关卡 
    /// </summary>
    public bool loadExcelData;
    /// <summary>
    /// 关卡失败
    /// </summary>
    public bool isFail;
    /// <summary>
    /// 关卡胜利
    /// </summary>
    public bool iswin;
    /// <summary>
    /// 编辑模式下开
    /// </summary>
    public bool EditorLevel = false;
    /// <summary>
    /// 真正加载运行时的关卡
    /// </summary>
    public LevelCreator levelCreator;

    public PeoplePrefabLoader levelPeoplePrefabLoader;
    /// <summary>
    /// Filled in Start only when EditorLevel is false; it supplies the time limit and the per-stop
    /// passenger counts.
    /// </summary>
    public GDELevelDataData currentLevelData;

    public SpecialArea[] specialAreaList;

    /// <summary>
    /// If left unassigned, Start finds one in the scene; its target is moved to each get-on area in
    /// turn and finally to the final point.
    /// </summary>
    public ParkingLotArrow parkingLotArrow;

    /// <summary>
    /// Taken from the bus's children in Start; ChangeCameraByName uses it to reposition the arrow
    /// for each camera name.
    /// </summary>
    public ArrowPositionList arrowPositionList;

    /// <summary>
    /// Holds every VehicleDetailControl in the scene at Start, not just the player's bus, and each
    /// one receives the tuning values below.
    /// </summary>
    public VehicleDetailControl[] vehicleDetailControls;

    /// <summary>
    /// The instanse.
    /// </summary>
    public static CarParkGameRule instanse;

    public PartyBus userCarbus;
    /// <summary>
    /// The time.
    /// </summary>
    public float time = 100;

    /// <summary>
    /// 玩家HP
    /// </summary>
    public float hp = 3;

    /// <summary>
    /// Filled in Start from each get-on area; the win screen and the passenger counter count the
    /// members whose HasGetOn is true.
    /// </summary>
    public List<DancePeople> peopleList = new List<DancePeople>();

    /// <summary>
    /// Only shown as the passenger ratio text on the win screen; the passenger bonus passed
    /// alongside it is 0, so it does not change the payout.
    /// </summary>
    public int goodRewardRation = 50;

    /// <summary>
    /// Read from the saved user data on every access, so it follows OnNextLevel incrementing
    /// nowlevel.
    /// </summary>
    public int level
    {
        get
        {
            return Main.Sington().GetUserData().nowlevel;
        }
    }

    public float specialAreaMaxDistance = 30;

	public float specialAreaViewDuration = 1;

    public bool enableOutSideParkingLotOpenDoor = true;

	/// <summary>
	/// Copied into every VehicleDetailControl in Start.
	/// </summary>
	public float speedScale = 1.5f;

    public float emptyBusDoorDuration = 2.5f;

    /// <summary>
    /// This value and the steering speed below are pushed into every VehicleDetailControl in Start.
    /// </summary>
    public float engineRmpSlotMaxDelataSpeed = 0.2f;
    public float vehicleSteeringWheelMoveSpeed = 30;
    /// <summary>
    /// Used by Update as the fraction of maxspeed above which reversing is capped; see the example
    /// there.
    /// </summary>
    public float backwardSpeedMaxPercent = 0.5f;
    public float backwardEngineRpmPercent = 0.5f;


    /// <summary>
    /// Set in Awake to the same object as instanse.
    /// </summary>
    public static CarParkGameRule single;

    /// <summary>
    /// Remaining-time thresholds read by DetectTime from the level data fields g1st, g2st and g3st.
    /// </summary>
    float s1Time;
    float s2Time;
    float s3Time;
    /// <summary>
    /// The ad.
    /// </summary>
    void ShowAD()
    {
        if (level == 1)
        {
            SDKManager.Instance().ShowInterstitialAds(SDKManager.InterstitialAdsType.InterstitialHouseAd);
        }
        else
        {
            SDKManager.Instance().ShowInterstitialAds(SDKManager.InterstitialAdsType.InterstitialHouseAd);
        }
    }

    /// <summary>
    /// Sets both static references before any Start runs, so other components can reach this rule
    /// during their own Start.
    /// </summary>
    void Awake()
    {
        single = this;
        SDKManager.Instance().ShowInterstitialAds(SDKManager.InterstitialAdsType.InterstitialHouseAd);
        instanse = this;
        CityScene.CheckCityScene();
    }


    /// <summary>
    /// 车祸处理逻辑
    /// </summary>
    public void CarDead()
    {
        // Waits one second through Invoke before freezing the camera and starting the failure
        // sequence.
        Invoke("DeadAndSetCameraFix",1);
    }

    void DeadAndSetCameraFix()
    {
        // An empty object placed at the bus's pose gives the camera a fixed target, so the view
        // stays at the crash spot instead of following the car.
        GameObject camera = new GameObject();
        camera.transform.position = userCar.transform.position;
        camera.transform.eulerAngles = userCar.transform.eulerAngles;
        followCamera.target = camera.transform;
        followCamera.ChangeCameraByName("CarBack");
        ShowOutSideOver();
    }
    void ShowOutSideOver()
    {
        // Sets TimeManager.scale to 0.5 instead of 0; ShowFail sets it to 0 two seconds later.
        TimeManager.scale = 0.5f;
        uiCtrl.ShowInfo("Accident!");
        DOVirtual.DelayedCall(2, ShowFail);
        MasterAudio.PlaySound("TimeOut");
    }

    /// <summary>
    /// Start this instance.
    /// </summary>
    void Start()
    {

        // Each name registered here matches a method of this class that takes a Notification.
        NotificationCenter.DefaultCenter.AddObserver(this, "ParkComplete");
        NotificationCenter.DefaultCenter.AddObserver(this, "BusPeopleGoInOver");
        NotificationCenter.DefaultCenter.AddObserver(this, "BusPeopleGoOffOver");
        NotificationCenter.DefaultCenter.AddObserver(this, "MissionComplete");
        NotificationCenter.DefaultCenter.AddObserver(this, "HitSomeThing");
        NotificationCenter.DefaultCenter.AddObserver(this, "RideCar");
        NotificationCenter.DefaultCenter.AddObserver(this, "UnRideCar");
        NotificationCenter.DefaultCenter.AddObserver(this, "FreshGoodCount");

        Invoke("PlayMusic", 0.1f);

        // Normal play loads the prefab "Level/Level" plus nowlevel and takes the time limit from
        // the level data. Editor play expects levelCreator to be assigned already and starts at 1,
        // which Update then counts up.
        if (!EditorLevel)
        {
            levelCreator = (Instantiate(Resources.Load("Level/Level" + Main.Sington().GetUserData().nowlevel)) as GameObject).GetComponent<LevelCreator>();
            currentLevelData = Main.Sington().GetNowLevelData(level);
            time = currentLevelData.Time;
        }
        else
        {
            time = 1;
        }


        // Must run before the parking lots, get-on areas and start point are read below.
        levelCreator.InstantiateLevel();

        for (int i = 0; i < levelCreator.parkingLots.Length; i++)
        {
            if (levelCreator.parkingLots[i] != null ||
            enableOutSideParkingLotOpenDoor ||
			levelCreator.parkingLots [i] == levelCreator.startParkingLot ||
				levelCreator.parkingLots [i] == levelCreator.finalParkingLot)
            {
                levelCreator.parkingLots[i].ToggleDoorTrigger(true);
            }
            else
            {
                levelCreator.parkingLots[i].ToggleDoorTrigger(false);
            }
        }

        levelPeoplePrefabLoader = Instantiate(levelCreator.currentLevelMap.peoplePrefabLoader.gameObject).GetComponent<PeoplePrefabLoader>();

        // The last get-on area receives 0 people; each other area j receives peopleCount[j],
        // clamped to the last entry. With 4 areas and 2 entries, areas 0 to 3 receive entry 0,
        // entry 1, entry 1 and 0.
        for (int j = 0; j < levelCreator.motorGetOnAreaList.Count; j++)
        {
            if (j == levelCreator.motorGetOnAreaList.Count - 1)
            {
                peopleList.AddRange(levelCreator.motorGetOnAreaList[j].CreatePeople(levelPeoplePrefabLoader, 0));
            }
            else
            {
                // These checks only log an error; the lookup below still runs afterwards.
                if (!levelCreator)
                {
                    Debug.LogError("levelCreator?");
                }
                if (!levelPeoplePrefabLoader)
                {
                    Debug.LogError("levelPeoplePrefabLoader?");
                }
                if (currentLevelData == null)
                {
                    Debug.LogError("currentLevelData?");
                }
                if (currentLevelData.peopleCount == null)
                {
                    Debug.LogError("currentLevelData.peopleCount?");
                }

                peopleList.AddRange(levelCreator.motorGetOnAreaList[j].CreatePeople(levelPeoplePrefabLoader, (currentLevelData.peopleCount[Mathf.Clamp(j, 0, currentLevelData.peopleCount.Count - 1)])));
            }
        }

        // Spawns the prefab "Bus/" plus nowcar at the start point, raised by carUpOffsetAdjust (1
        // unit by default), and then hides the start marker.
        GameObject currentCar = Instantiate(Resources.Load("Bus/" + Main.Sington().GetUserData().nowcar), levelCreator.startPoint.transform.position + Vector3.up * carUpOffsetAdjust, levelCreator.startPoint.transform.rotation) as GameObject;
        userCar = currentCar.GetComponent<RCCCarControllerV2>();
        busRoadInfo = currentCar.GetComponentInChildren<BusRoadInfo>();
        userCarbus = currentCar.GetComponent<PartyBus>();
        levelCreator.startPoint.SetActive(false);

        arrowPositionList = userCar.gameObject.GetComponentInChildren<ArrowPositionList>();

        // Runs after the bus has been spawned, so the player's bus is included.
        vehicleDetailControls = FindObjectsOfType<VehicleDetailControl>();

        foreach (var item in vehicleDetailControls)
        {
            item.speedScale = speedScale;
            item.Init(HeadlightState.None, WarningFlag.None);
            item.engineRmpSlot.maxDelataSpeed = engineRmpSlotMaxDelataSpeed;
            item.vehicleSteeringWheelMoveSpeed = vehicleSteeringWheelMoveSpeed;
        }

        if (parkingLotArrow == null)
        {
            parkingLotArrow = FindObjectOfType<ParkingLotArrow>();
        }
        if (parkingLotArrow != null)
        {
            parkingLotArrow.Init(levelCreator.parkingLots, levelCreator, this);
        }

        // The arrow first points at the first get-on area, or straight at the final point when the
        // level has none.
        if (levelCreator.motorGetOnAreaList.Count > 0)
        {
            parkingLotArrow.target = levelCreator.motorGetOnAreaList[0].transform;
        }
        else
        {
            parkingLotArrow.target = levelCreator.finalPoint.transform;
        }

        // Passing true makes the camera snap to its place on the first frame.
        ChangeCameraByName(cameraList[nowCameraIndex], true);

        // The final point stays hidden while any get-on area remains; CheckBusParkMissionComplete
        // reactivates it.
        if (MissionLeftCount() != 0 && levelCreator.finalPoint != null)
        {
            levelCreator.finalPoint.SetActive(false);
        }

        //ShowTip=============================
        if (level == 1)
        {
            DOVirtual.DelayedCall(2, delegate () { ShowTip1(); });
        }
        else if (level == 2)
        {
            DOVirtual.DelayedCall(2, delegate () { ShowTip2(); });
        }
        //===================================
        FreshGoodCount(null);
        StartCoroutine(DetectTime());
    }

    /// <summary>
    /// Walks the thresholds g3st, then g2st, then g1st. For each one, the label shows the threshold
    /// and the coroutine yields every frame until time drops to it, then plays the matching
    /// BestStar tween. Example with 90, 60 and 30 and time 100: the label shows 01:30, BestStar1
    /// plays at 90, the label shows 01:00, and so on.
    /// </summary>
    IEnumerator DetectTime()
    {
        s1Time = Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel).g1st;
        s2Time = Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel).g2st;
        s3Time = Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel).g3st;


        uiCtrl.bestTime.text = uiCtrl.GetTimeString(s3Time);
        while (time > s3Time) { yield return null; }
        UITween.ShowTween("BestStar1");
        uiCtrl.bestTime.text = uiCtrl.GetTimeString(s2Time);
        while (time > s2Time) { yield return null; }
        UITween.ShowTween("BestStar2");
        uiCtrl.bestTime.text = uiCtrl.GetTimeString(s1Time);
        while (time > s1Time) { yield return null; }
        UITween.ShowTween("BestStar3");
        uiCtrl.bestTime.text = uiCtrl.GetTimeString(s1Time);
    }

    void ShowTip1()
    {
        Instantiate(Resources.Load("Tip1"));
    }
    void ShowTip1Two()
    {
        Instantiate(Resources.Load("Tip1-2"));
    }

    public void ShowTip2()
    {
        Instantiate(Resources.Load("Tip2"));
    }

    void PlayMusic()
    {
        MasterAudio.StartPlaylist("InGame");
        MasterAudio.TriggerRandomPlaylistClip();
    }


    /// <summary>
    /// Update this instance.
    /// </summary>


    void Update()
    {
        // Caps reversing speed. With maxspeed 60 and backwardSpeedMaxPercent 0.5, any reversing
        // speed above 30 sets the velocity magnitude to 60 / 3 * 0.5 = 10, keeping its direction.
        if (userCar.motorInput < -0.05 && userCar.speed > userCar.maxspeed * backwardSpeedMaxPercent)
        {
            userCar.Rigidbody.velocity = userCar.Rigidbody.velocity.normalized * (userCar.maxspeed / 3 * backwardSpeedMaxPercent);
        }
        if (!EditorLevel)
        {
            // The timer stops while the bus is locked at a stop and after a win or a fail.
            if (time > 0 && userCar.canControl && !isFail && !iswin)
            {
                time -= Time.deltaTime;
            }
        }
        else
        {
            time += Time.deltaTime;
        }

        // Setting isFail first makes the timeout branch run only once; ShowFail follows one second
        // later.
        if (time <= 0 && !isFail)
        {
            isFail = true;
            uiCtrl.ShowInfo("Time Out!");
            DOVirtual.DelayedCall(1f, ShowFail);
            MasterAudio.PlaySound("TimeOut");
        }
    }

    /// <summary>
    /// Show the fail.
    /// </summary>
    void ShowFail()
    {
        // Sets TimeManager.scale to 0 and opens the fail panel, which ignores repeat openings.
        ShowAD();
        TimeManager.scale = 0;
        uiCtrl.OpenFail();
    }
    /// <summary>
    /// 停车完成后的刹车操作
    /// </summary>
    /// <param name="note">Note.</param>
    void ParkComplete(NotificationCenter.Notification note)
    {
        MasterAudio.PlaySound("vehicleBrake");

        ChangeCameraByName("Camera2");

        // Locks the bus and sets both flags so that the stop finishes only after both the boarding
        // and the leaving notifications have arrived.
        userCar.canControl = false;
        busPeopleGoInFlag = true;
        busPeopleGooffFlag = true;
        // The false argument makes the one-second delay follow scaled time.
        DOVirtual.DelayedCall(1f, delegate
        {
            uiCtrl.ToggleSkipButton(true);
        }, false);
    }
    /// <summary>
    /// 接收消息
    /// </summary>
    /// <param name="note">Note.</param>
    void BusPeopleGoInOver(NotificationCenter.Notification note)
    {
        // Clears the boarding flag; the check below returns early until the leaving flag is also
        // clear.
        busPeopleGoInFlag = false;
        CheckBusParkMissionComplete();
    }
    /// <summary>
    /// 接收消息
    /// </summary>
    /// <param name="note">Note.</param>
    void BusPeopleGoOffOver(NotificationCenter.Notification note)
    {
        busPeopleGooffFlag = false;
        CheckBusParkMissionComplete();
    }
    /// <summary>
    /// 判断停车任务是否完成
    /// </summary>
    public void CheckBusParkMissionComplete()
    {
        // Runs from both "Over" handlers and returns early until both flags are false, so the
        // steps below happen once per stop.
        isPing = false;
        if (busPeopleGoInFlag || busPeopleGooffFlag)
        {
            return;
        }
        ///开门关门请求
        if (currentAreaPos < missionCount)
        {
            UITween.HideTween("OpenBusDoor");
        }
        if (currentAreaPos != 0)
        {
            UITween.HideTween("OpenBackDoor");
        }

        // Advances currentAreaPos and reveals the next get-on area.
        SetMissionShow();

        SoundsStmosphere.Instance.CloseBusDoor();

        if (!showLevelOneFirstStationComplete && level == 1)
        {
            DOVirtual.DelayedCall(1, delegate () { ShowTip1Two(); }, true);
            showLevelOneFirstStationComplete = true;
        }

        uiCtrl.ToggleSkipButton(false);
        //清楚该站点下车对象，移动至getOffList。
        busRoadInfo.getOffList.AddRange(busRoadInfo.currentGetInList);
        busRoadInfo.currentGetInList.Clear();

        // Control comes back at once, while the driving camera returns half a second later in real
        // time.
        userCar.canControl = true;

        DOVirtual.DelayedCall(0.5f, delegate
        {
            ChangeCameraByName(cameraList[nowCameraIndex]);
        }
        , true);

        if (levelCreator.startParkingLot != null && levelCreator.startParkingLot.IsParkAreaInParkingLot(userCar.transform))
        {
        }
        ///更新路径点
        currentStationIndex++;
        if (currentStationIndex < levelCreator.motorGetOnAreaList.Count)
        {
            parkingLotArrow.target = levelCreator.motorGetOnAreaList[currentStationIndex].transform;
        }
        // missionCount is recalculated by MissionLeftCount on every read. At zero, the final point
        // is revealed or the level completes after 2 real seconds; at one, the parking lot's last
        // mission is enabled.
        if (missionCount == 0)
        {
            ///如果没有最后的停靠站，那么直接通关，
            if (levelCreator.finalPoint != null)
            {
                levelCreator.finalPoint.SetActive(true);
                parkingLotArrow.target = levelCreator.finalPoint.transform;
            }
            else
            {
                DOVirtual.DelayedCall(2, delegate
                {
                    MissionComplete(null);
                }, true);
            }
        }
        else if (missionCount == 1)
        {
            ///有停车位中的最后的小任务，
            if (levelCreator.lastStopMission != null)
            {
                levelCreator.lastStopMission.gameObject.SetActive(true);
            }
            levelCreator.CheckParkingLotLastMissionWithLastParkingLot();
        }
    }
    /// <summary>
    /// 停车任务
    /// </summary>
    /// <param name="note">Note.</param>
    void MissionComplete(NotificationCenter.Notification note)
    {
        // Setting iswin stops the countdown in Update.
        iswin = true;
        MissionCompleteWithDelay();
    }

    void MissionCompleteWithDelay()
    {
        ShowAD();
        // Sets the scale to 0 and opens the win UI after 2 seconds that ignore the time scale.
        TimeManager.scale = 0;
        MasterAudio.StopAllPlaylists();
        MasterAudio.PlaySound("LevelComplete");
        DOVirtual.DelayedCall(2, ShowWinUI, true);
    }
    /// <summary>
    /// 乘车开始执行
    /// </summary>
    /// <param name="note">Note.</param>
    void RideCar(NotificationCenter.Notification note)
    {
        // note.data["RideCar"] must hold a RideTriger; the camera then follows its car.
        player.SetActive(false);
        Debug.Log("PPPP");
        followCamera.ChangeCameraByName("Camera2");
        // The same RideTriger's position sets where the player reappears in UnRideCar.
        followCamera.target = (note.data["RideCar"] as RideTriger).car.transform;
    }
    /// <summary>
    /// 乘车结束
    /// </summary>
    /// <param name="note">Note.</param>
    void UnRideCar(NotificationCenter.Notification note)
    {
        player.SetActive(true);
        player.transform.position = (note.data["RideCar"] as RideTriger).transform.position;
        followCamera.ChangeCameraByName("Camera1");
        followCamera.target = player.transform;
    }
    /// <summary>
    /// Shows the win.
    /// </summary>
    void ShowWinUI()
    {
        PlayControl.SetActive(false);
        uiCtrl.OpenWin();
        UITween.SetTweenHide("winOver");
        UITween.SetTweenHide("winOverButton");
        UITween.SetTweenHide("Star1");
        UITween.SetTweenHide("Star2");
        UITween.SetTweenHide("Star3");

        int starNum = 0;

        float paytime = 1; //倒计时动画时间
        if (time > Main.Sington().GetNowLevelData(level).g1st)
        {
            paytime += 0.5f;
            UITween.ShowTween("Star1");
            DOVirtual.DelayedCall(1, delegate ()
            {
                MasterAudio.PlaySound("level_star1");
            }
            , true);

            starNum++;
        }
        if (time > Main.Sington().GetNowLevelData(level).g2st)
        {
            UITween.ShowTween("Star2");
            paytime += 0.5f;
            DOVirtual.DelayedCall(1.5f, delegate ()
            {
                MasterAudio.PlaySound("level_star2");
            }
            , true);
            starNum++;
        }
        if (time > Main.Sington().GetNowLevelData(level).g3st)
        {
            UITween.ShowTween("Star3");
            paytime += 0.5f;

            DOVirtual.DelayedCall(2, delegate ()
            {
                MasterAudio.PlaySound("level_star3");
            }
            , true);
            starNum++;
        }

        int inc = 0;
        int incCount = 0;

        // Pays only for stars beyond the saved best. If the saved best is 1, the new count is 2
        // and money is 100, then incCount is 1, inc is 100 and nowStars becomes 2.
        if (starNum > Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel).nowStars)
        {
            incCount = starNum - Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel).nowStars;
            inc = (starNum - Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel).nowStars) * Main.Sington().GetNowLevelData(level).money;
            Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel).nowStars = starNum;
        }
        // Unlocks the next level when data for it exists.
        GDELevelDataData nextLevelData = Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel + 1);
        if (nextLevelData != null)
        {
            nextLevelData.isunlcok = true;
        }

        int d_time = 1;
        // The time bonus is the remaining whole seconds times d_time. Time 70.6 gives 70, so the
        // user's money grows by inc + 70.
        uiCtrl.SetWinInfo("x" + incCount, "x" + Main.Sington().GetNowLevelData(level).money, inc, "x" + (int)time + "s", "x" + d_time.ToString(), (int)time * d_time, ("x" + GetCurrentInCarDancePeople()), "x" + goodRewardRation, 0);
        Main.Sington().GetUserData().money += ((inc) + ((int)time) * d_time);

        DOVirtual.DelayedCall(paytime, ShowWinInfoMenu, true);
        //车辆解锁====
        List<string> keys = Main.Sington().GetKeysBySchema("Car");
        for (int i = 0; i < keys.Count; i++)
        {
            GDECarData data = null;
            GDEDataManager.DataDictionary.TryGetCustom(keys[i], out data);
            if (!data.isunlcok)
            {
                if (Main.Sington().GetUserData().money >= data.money)
                {
                    DOVirtual.DelayedCall(paytime, delegate ()
                    {
                        UITween.ShowTween("ToBuyNewCar");
                    }, true);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Shows the result panel, then half a real second later hands the level number as a string to
    /// RatemeLevelHandler, whose callback reveals the buttons.
    /// </summary>
    public void ShowWinInfoMenu()
    {
        Debug.Log("ShowWinInfoMenu");
        UITween.ShowTween("winOver");
        DOVirtual.DelayedCall(0.5f, delegate ()
        {
            RatemeLevelHandler.GetInstance().CompleteLevel(level + "", delegate ()
            {
                UITween.ShowTween("winOverButton");
            });
        }, true);
    }

    /// <summary>
    /// Hits the some thing.
    /// </summary>
    /// <param name="note">Note.</param>
    void HitSomeThing(NotificationCenter.Notification note)
    {
    }
    /// <summary>
    /// Cameras the next change.
    /// </summary>
    public void CameraNextChange()
    {
        // Ignored while the bus is locked at a stop. The index wraps, so with 3 cameras it goes 2,
        // then 0.
        if (!userCar.canControl)
        {
            return;
        }

        nowCameraIndex++;
        if (nowCameraIndex == cameraList.Length)
        {
            nowCameraIndex = 0;
        }
        ChangeCameraByName(cameraList[nowCameraIndex]);
    }

    /// <summary>
    /// Shows the pause.
    /// </summary>
    public void ShowPause()
    {
        // Pausing is refused while the bus is locked at a stop.
        if (!userCar.canControl)
        {
            return;
        }

        SDKManager.Instance().ShowInterstitialAds(SDKManager.InterstitialAdsType.InterstitialHouseAd);
        TimeManager.scale = 0;
        uiCtrl.OpenPause();
    }

    /// <summary>
    /// Hides the pause.
    /// </summary>
    public void HidePause()
    {
        TimeManager.scale = 1;
        uiCtrl.ClosePause();
    }

    public void ChangeMusic()
    {
        MasterAudio.ChangePlaylistByName("InGame", true);
    }

    /// <summary>
    /// Ons the button clicked.
    /// </summary>
    public void OnMenu()
    {
        // Restores TimeManager.scale to 1, undoing the 0 set by pause, fail and win, before
        // leaving the scene.
        TimeManager.scale = 1;
        Loading.LoadScene("Cover", "Loading");
    }

    /// <summary>
    /// Ons the level select.
    /// </summary>
    public void OnLevelSelect()
    {
        TimeManager.scale = 1;
        Loading.LoadScene("Garage", "Loading");
    }

    public void OnReset()
    {
        TimeManager.scale = 1;
        // Reloads the scene that is currently open.
        Loading.LoadScene(Application.loadedLevelName, "Loading");
    }
    /// <summary>
    /// Ons the next level.
    /// </summary>
    public void OnNextLevel()
    {
        // With no data for the next level, this returns to the cover scene; otherwise it advances
        // nowlevel and opens the garage.
        if (Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel + 1) == null)
        {
            Loading.LoadScene("Cover", "Loading");
        }
        else
        {
            Main.Sington().GetUserData().nowlevel++;
            Loading.LoadScene("Garage", "Loading");
        }
    }

    /// <summary>
    /// 停车位完成任务==================
    /// </summary>
    /// <returns>The left count.</returns>

    public int missionCount { get { return MissionLeftCount(); } }

    /// <summary>
    /// Excluded from MissionLeftCount, and it is the target of the skip button's SkipGetIn.
    /// </summary>
    public BusParkMission currentParkingMission;

    /// <summary>
    /// 车上人是否执行上车动作中
    /// </summary>
    public bool busPeopleGoInFlag;

    /// <summary>
    /// 车上需要下去的人执行动作中
    /// </summary>
    public bool busPeopleGooffFlag;

    /// <summary>
    /// Makes the level-1 follow-up tip appear only after the first completed stop.
    /// </summary>
    public bool showLevelOneFirstStationComplete;

    [Header("当前行驶的车站")]
    public int currentStationIndex = 0;

    /// <summary>
    /// Counts completed stops; SetMissionShow increments it, and CheckBusParkMissionComplete
    /// compares it with missionCount and 0 to decide which door prompts to hide.
    /// </summary>
    public int currentAreaPos = 0;

    public bool isPing;

    /// <summary>
    /// Reveals the get-on area at the new index; past the end of the list it only increments the
    /// counter.
    /// </summary>
    public void SetMissionShow()
    {
        currentAreaPos++;
        if (currentAreaPos < levelCreator.motorGetOnAreaList.Count)
        {
            levelCreator.motorGetOnAreaList[currentAreaPos].gameObject.SetActive(true);
        }
    }

    [ContextMenu("MissionLeftCount")]
    public int MissionLeftCount()
    {
        int num = 0;
        for (int i = 0; i < levelCreator.motorGetOnAreaList.Count; ++i)
        {
            if (levelCreator.motorGetOnAreaList[i] != null && levelCreator.motorGetOnAreaList[i] != currentParkingMission)
            {
                num++;
            }
        }
        return num;
    }

    /// <summary>
    /// "Camera2" follows the bus's CameraTarget2 child and every other name follows CameraTarget.
    /// First-person cameras hide the dashboard.
    /// </summary>
    public void ChangeCameraByName(string targetCameraName, bool ignoreTimedeltaTime = false)
    {
        if (targetCameraName == "Camera2")
        {
            followCamera.target = userCar.transform.FindChild("CameraTarget2");
        }
        else
        {
            followCamera.target = userCar.transform.FindChild("CameraTarget");
        }
        followCamera.ChangeCameraByName(targetCameraName);
        if (ignoreTimedeltaTime)
        {
            followCamera.UpdateCamera(true);
        }
        arrowPositionList.CheckArrowPosiitonList(parkingLotArrow, followCamera.cameraName);
        if (followCamera.isFirstPerson)
        {
            UITween.HideTween("UIDashboard");
        }
        else
        {
            UITween.ShowTween("UIDashboard");
        }
    }

    /// <summary>
    /// Counts the spawned passengers whose HasGetOn returns true.
    /// </summary>
    public int GetCurrentInCarDancePeople()
    {
        int num = 0;
        for (int i = 0; i < peopleList.Count; i++)
        {
            if (peopleList[i].HasGetOn())
            {
                num++;
            }
        }
        return num;
    }

    public int GetTotalPeople()
    {
        return peopleList.Count;
    }

    /// <summary>
    /// Also registered as a notification handler; the note itself is not read, and both counts are
    /// recomputed.
    /// </summary>
    public void FreshGoodCount(NotificationCenter.Notification note)
    {
        uiCtrl.SetGoodInfo(GetCurrentInCarDancePeople(), GetTotalPeople());
    }

    /// <summary>
    /// The skip is applied half a real second later, while the 0.5 s fade covers it; the button is
    /// hidden at once either way.
    /// </summary>
    public void OnSkipButtonClick()
    {
        if (currentParkingMission != null)
        {
            FadeEffect.DoFade(0.5f, null, string.Empty, 0);
            DOVirtual.DelayedCall(0.5f, delegate ()
             {
                 currentParkingMission.SkipGetIn();
             }, true);
        }
        uiCtrl.ToggleSkipButton(false);
    }

    /// <summary>
    /// Chooses the day or night in-game scene from the saved isDayTime flag.
    /// </summary>
    public static void LoadCurrentLevel()
    {
        if (Main.Sington().GetUserData().isDayTime)
        {
            Loading.LoadScene("ingameDay", "Loading");
        }
        else
        {
            Loading.LoadScene("ingameNight", "Loading");
        }

    }
    /// <summary>
    /// Height added to the start point when the bus is spawned in Start.
    /// </summary>
    public float carUpOffsetAdjust = 1;
}
