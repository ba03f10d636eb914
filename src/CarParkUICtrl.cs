/*
 * Runs the in-game HUD for a vehicle level. It shows the time, level and mission counters, opens
 * the pause, win and fail panels, and drives the loader's crank and shovel controls. Button
 * handlers snap the crank and shovel sliders to 0 or 1, and freshCrankAndShovelDirection turns
 * those positions into 0–100 targets. Each Update, FreshLoaderCrankAndShovel moves the current
 * values toward the targets and pushes them into the RotationItem parts found on the loader.
 * Switching vehicles raises UnityEvents and then releases every touch axis button.
 */
using DarkTonic.MasterAudio;
using DG.Tweening;
using ExtensityMethodLibrary;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using System.Collections.Generic;

public class CarParkUICtrl:MonoBehaviour
{
    public CarParkGameRule gameRule;
    public Text gameTimeText;
    public Text goodText;
    public Text infoText;


    public GameObject pause;
    public GameObject win;
    public GameObject fail;
    public GameObject blackmask;
    /// <summary>
    /// Guards OpenFail so the fail sound and tween play once. Nothing here resets it.
    /// </summary>
    public bool isShowFail;
    /// <summary>
    /// Set when new slider targets exist. FreshLoaderCrankAndShovel clears it once both current
    /// values reach their targets, which stops the per-frame movement.
    /// </summary>
    public bool freshloaderSliderValue;

    /// <summary>
    /// Targets are held as 0–100 (slider value × 100, truncated). Current values move toward them
    /// by MoveSpeed units per second, so at the default speed of 2 a full 0→100 move takes 50
    /// seconds.
    /// </summary>
    public float shovelSliderTargetValue;
    public float shovelSliderMoveSpeed = 2f;
    public float shovelSliderCurrentValue;
    public float crankSliderTargetValue;
    public float crankSliderMoveSpeed = 2f;
    public float crankSliderCurrentValue;
    public Slider shovelSlider;
    public Slider crankSlider;
    public GameObject crankSliderMask,shovelSliderMask;
    public ImageSlot missionInfo;

    /// <summary>
    /// The last flag given to ToggleLoaderSliderControl. A repeat call with the same flag returns
    /// early unless ignorePreState is set.
    /// </summary>
    public bool currentSliderControlState = true;
    public UnityEvent hideLoaderSliderControl = new UnityEvent();

    public UnityEvent changeVehicleToTruckEvent = new UnityEvent();
    public UnityEvent changeVehicleToLoaderEvent = new UnityEvent();
    public GameObject controlRoots;
    public Text levelText,missionNumber;
	// Use this for initialization
	void Start ()
	{
        // The mask is destroyed 1.5 seconds after start, so it covers only the opening moments of
        // the scene.
        Destroy(blackmask, 1.5f);
       
	    // Starts on the crank panel with both sliders silently reset to 0 and the button sprites
	    // synced.
	    ChangeToCrank();
	}

    public void OpenPause()
    {
        pause.SetActive(true);
        UITween.ShowTween("Pause");
    }
    public void ClosePause()
    {
        UITween.HideTween("Pause");
        // Deactivation waits one second so the hide tween can play before the panel is turned off.
        DOVirtual.DelayedCall(1f,()=>pause.SetActive(false));
    }

    public void OpenFail()
    {
        if (!isShowFail)
        {
            MasterAudio.PlaySound("Fail");
            fail.SetActive(true);
            UITween.ShowTween("Fail");
            isShowFail = true;
        }
    }

    public void OpenWin()
    {
        win.SetActive(true);
        UITween.ShowTween("win");
    }

    public Text starTotalBonue;
    public Text timeTotalBonus;
    public Text totalBonus;

    public Text starCountInfo;
    public Text starRatioInfo;

    public Text timeCountInfo;
    public Text timeRationInfo;

    public void SetWinInfo(int starB, int timeB,string starCountInfoB,string timeCountInfoB,string starRatioInfoB,string timeRatioInfoB)
    {
        starTotalBonue.text = "" + starB;
        timeTotalBonus.text = "" + timeB;
        // The total is the sum of the two bonuses: 300 and 120 show 420.
        totalBonus.text= "" + (starB + timeB);

        starCountInfo.text = starCountInfoB;
        starRatioInfo.text = starRatioInfoB;
        timeCountInfo.text = timeCountInfoB;
        timeRationInfo.text = timeRatioInfoB;
    }

    // Update is called once per frame
    void Update ()
	{
	    FreashTime();
	    // Runs every frame but does work only while freshloaderSliderValue is true.
	    FreshLoaderCrankAndShovel();
    }

    public void ShowInfo(string info)
    {
        infoText.text = info;
        UITween.ShowTween("ShowInfo");
    }
    public void FreashGoodData(string info)
    {
        goodText.text = info;
    }
    void FreashTime()
    {
        // Splits gameRule.time into whole minutes and seconds, dropping fractions. For example,
        // 125.7 gives minute 2 and second 5, shown as "02:05".
        var minute = (int)(gameRule.time / 60);
        var second = (int)(gameRule.time - minute * 60);
        gameTimeText.text = minute.ToString("00") + ":" + second.ToString("00");

        // Level and mission counters are rebuilt every frame. The mission counter reads
        // current/total from the shared CarParkGameRule.single.
        levelText.text = "LEVEL" + Main.Sington().GetUserData().nowlevel;
        
        missionNumber.text = CarParkGameRule.single.ingameMission.nowmMissionNumber+"/"+ CarParkGameRule.single.ingameMission.allMissionNumber;
    }

    public Sprite spup;
    public Sprite spdown;
    public GameObject crankd;
    public GameObject shoverkd;
    /// <summary>
    /// Each Up/Down pair is kept opposite. A Down flag of true means the next click sets the slider
    /// to 1 and shows spdown.
    /// </summary>
    private bool crankClickUp = false;
    private bool crankClickDown = true;
    private bool shoverClickUp = false;
    private bool shoverClickDown = true;
    /// <summary>
    /// Toggles on the flag from the previous click rather than on the slider's current value, then
    /// refreshes targets and plays the servo sound unless told not to.
    /// </summary>
    public void OnCrankClick(bool playSound = true)
    {
        if (crankClickDown)
        {
            crankd.GetComponent<Image>().sprite = spdown;
            crankClickDown = false;
            crankClickUp = true;
            crankSlider.value=1;
        }
        else
        {
            crankd.GetComponent<Image>().sprite = spup;
            crankClickDown = true;
            crankClickUp = false;
            crankSlider.value = 0;
        }
        freshCrankAndShovelDirection();
        if (playSound)
        {
            MasterAudio.PlaySound("Servo_LargeRobot02");
        }
    }

    /// <summary>
    /// Picks the sprite from the slider value alone, so any nonzero value shows spdown. The click
    /// flags are left unchanged.
    /// </summary>
    public void getCrankImage()
    {
        if (crankSlider.value == 0)
        {
            crankd.GetComponent<Image>().sprite = spup;
        }
        else
        {
            crankd.GetComponent<Image>().sprite = spdown;
        }
    }

    /// <summary>
    /// Same toggle as OnCrankClick, applied to the shovel slider and its flags.
    /// </summary>
    public void OnShovelClick(bool playSound = true)
    {
        if (shoverClickDown)
        {
            shoverkd.GetComponent<Image>().sprite = spdown;
            shoverClickDown = false;
            shoverClickUp = true;
            shovelSlider.value = 1;
        }
        else
        {
            shoverkd.GetComponent<Image>().sprite = spup;
            shoverClickDown = true;
            shoverClickUp = false;
            shovelSlider.value = 0;
            
        }
        freshCrankAndShovelDirection();
        if (playSound)
        {
            MasterAudio.PlaySound("Servo_LargeRobot02");
        }
    }

    /// <summary>
    /// These four set the slider directly and refresh targets, without touching the sprites or
    /// click flags.
    /// </summary>
    public void OnCrankUp(bool playSound = true)
    {
        crankSlider.value = 0;
        freshCrankAndShovelDirection();
        if (playSound)
        {
            MasterAudio.PlaySound("Servo_LargeRobot02");
        }
    }

    public void OnCrankDown(bool playSound = true)
    {
        crankSlider.value = 1;
        freshCrankAndShovelDirection();
        if (playSound)
        {
            MasterAudio.PlaySound("Servo_LargeRobot02");
        }
    }

    public void OnShovelUp(bool playSound = true)
    {
        shovelSlider.value = 0;
        freshCrankAndShovelDirection();
        if (playSound)
        {
            MasterAudio.PlaySound("Servo_LargeRobot02");
        }
    }

    public void OnShovelDown(bool playSound = true)
    {
        shovelSlider.value = 1;
        freshCrankAndShovelDirection();
        if (playSound)
        {
            MasterAudio.PlaySound("Servo_LargeRobot02");
        }
    }

    public GameObject ShovelObj;
    public GameObject CrankObj;

    /// <summary>
    /// Shows only the crank panel and silently resets both sliders to up. The branches then re-sync
    /// sprites and click flags with the values the sliders now hold.
    /// </summary>
    public void ChangeToCrank()
    {
        CrankObj.SetActive(true);
        ShovelObj.SetActive(false);
        OnShovelUp(false);
        OnCrankUp(false);
        if (crankSlider.value > 0)
        {
            crankd.GetComponent<Image>().sprite = spdown;
            crankClickDown = false;
            crankClickUp = true;
            
        }
        else
        {
            crankd.GetComponent<Image>().sprite = spup;
            crankClickDown = true;
            crankClickUp = false;
           
        }
        if (shovelSlider.value > 0)
        {
            shoverkd.GetComponent<Image>().sprite = spdown;
            shoverClickDown = false;
            shoverClickUp = true;

        }
        else
        {
            shoverkd.GetComponent<Image>().sprite = spup;
            shoverClickDown = true;
            shoverClickUp = false;

        }

    }

    /// <summary>
    /// Only swaps panel visibility. Slider values and flags are kept.
    /// </summary>
    public void ChangeToShovel()
    {
        CrankObj.SetActive(false);
        ShovelObj.SetActive(true);
    }

    /// <summary>
    /// Same reset as ChangeToCrank, but hides both panels.
    /// </summary>
    public void ChangeToHide()
    {
        CrankObj.SetActive(false);
        ShovelObj.SetActive(false);
        OnShovelUp(false);
        OnCrankUp(false);
        if (crankSlider.value > 0)
        {
            crankd.GetComponent<Image>().sprite = spdown;
            crankClickDown = false;
            crankClickUp = true;

        }
        else
        {
            crankd.GetComponent<Image>().sprite = spup;
            crankClickDown = true;
            crankClickUp = false;

        }
        if (shovelSlider.value > 0)
        {
            print("daosha");
            shoverkd.GetComponent<Image>().sprite = spdown;
            shoverClickDown = false;
            shoverClickUp = true;

        }
        else
        {
            shoverkd.GetComponent<Image>().sprite = spup;
            shoverClickDown = true;
            shoverClickUp = false;

        }
    }

    /// <summary>
    /// Turns slider positions into integer percentages (0.456 becomes 45) and starts the animated
    /// move. A crank value above 0.9 turns the snow clearer on; anything else turns it off, so
    /// crank down (1) means on and up (0) means off.
    /// </summary>
    public void freshCrankAndShovelDirection()
    {
        crankSliderTargetValue = (int)(crankSlider.value * 100);
        shovelSliderTargetValue = (int)(shovelSlider.value * 100);
        // If the flag is still false, this call changes nothing. The flag set next starts the
        // movement from the following Update.
        FreshLoaderCrankAndShovel();
        freshloaderSliderValue = true;

        if(crankSlider.value>0.9)
            CarParkGameRule.single.loaderSnowClearer.ToggleClearer(true);
        else
            CarParkGameRule.single.loaderSnowClearer.ToggleClearer(false);
    }

   /// <summary>
   /// Index 0 drives the crank, and indexes 1 and 2 both follow the shovel value. The array is
   /// filled from the loader's children when empty.
   /// </summary>
   public RotationItem[] rotations;
    [ContextMenu("FreshLoaderCrankAndShovel")]
    void FreshLoaderCrankAndShovel()
    {
        if (freshloaderSliderValue)
        {
            // MoveTowards never overshoots. At 60 fps and speed 2, each frame moves about 0.033
            // units.
            crankSliderCurrentValue = (Mathf.MoveTowards(crankSliderCurrentValue, crankSliderTargetValue, crankSliderMoveSpeed*Time.deltaTime));
            shovelSliderCurrentValue = (Mathf.MoveTowards(shovelSliderCurrentValue, shovelSliderTargetValue, shovelSliderMoveSpeed * Time.deltaTime));

            InitRotations();

            // Current values are truncated before being applied, so the parts move in
            // whole-percent steps.
            rotations[0].SetPercentValue((int)crankSliderCurrentValue);
            rotations[1].SetPercentValue((int)shovelSliderCurrentValue);
            rotations[2].SetPercentValue((int)shovelSliderCurrentValue);
            // Once both values match their targets, updates stop until new targets are set.
            if (crankSliderCurrentValue.FloatEqule(crankSliderTargetValue) && shovelSliderCurrentValue.FloatEqule(shovelSliderTargetValue))
            {
                freshloaderSliderValue = false;
            }

        }
    }

    [ContextMenu("InitRotations")]
    void InitRotations()
    {
        // The child lookup runs only while the array is empty. It uses the default
        // GetComponentsInChildren, which skips inactive children.
        if (rotations.Length == 0)
        {
            rotations =gameRule.userLoader. GetComponentsInChildren<RotationItem>();
        }

    }

    /// <summary>
    /// 载具切换 摩托铲车  大巴货车
    /// </summary>
    public void ChangeVehicle(bool truckFlag)
    {
        // truckFlag chooses which event fires, and only one fires per call.
        if (truckFlag)
        {
            if (changeVehicleToTruckEvent != null)
            {
                changeVehicleToTruckEvent.Invoke();
            }
        }
        else
        {
            if (changeVehicleToLoaderEvent != null)
            {
                changeVehicleToLoaderEvent.Invoke();
            }
        }
        // Releases held touch buttons so input from the previous vehicle does not carry over.
        FreshControlState();
    }

    public void FreshControlState()
    {
        if (controlButtons.Length == 0)
        {
            // Passing true includes inactive buttons. The lookup happens once, while the array is
            // empty.
            controlButtons = controlRoots.GetComponentsInChildren<AxisTouchButton>(true);
        }
        for (int i = 0; i < controlButtons.Length; i++)
        {
            // Simulates a pointer release on each button with a null event.
            controlButtons[i].OnPointerUp(null);
        }
    }

    public AxisTouchButton[] controlButtons;

    public void ToggleLoaderSliderControl(bool flag)
    {
        // The single-argument form always forces the change, so it never returns early.
        ToggleLoaderSliderControl(flag, true);
    }
    /// <summary>
    /// Sets targets, then copies them into the current values. The following
    /// FreshLoaderCrankAndShovel call then applies the final pose at once, with no animation, and
    /// clears the flag.
    /// </summary>
    public void InitLoaderSlider()
    {
        freshCrankAndShovelDirection();
        crankSliderCurrentValue = crankSliderTargetValue;
        shovelSliderCurrentValue = shovelSliderTargetValue;
        FreshLoaderCrankAndShovel();
    }
    public void ToggleLoaderSliderControl(bool flag,bool ignorePreState)
    {
        // Skips only when the state is unchanged and the caller did not ask to force it.
        if (currentSliderControlState == flag&&!ignorePreState)
        {
            return;
        }
        currentSliderControlState = flag;


        InitRotations();
        if (flag)
        {
            // Reads the loader's current pose back as percentages and sets current, target and
            // slider values from it, so showing the sliders makes no jump.
            var crankPercent=rotations[0].GetCurrentValuePercent();
            var shovelPercent=rotations[1].GetCurrentValuePercent();
            crankSliderCurrentValue = crankPercent;
            crankSliderTargetValue = crankPercent;

            shovelSliderCurrentValue = shovelPercent;
            shovelSliderTargetValue = shovelPercent;

            crankSlider.value = (crankPercent / 100);
            shovelSlider.value = (shovelPercent / 100);
        }
        else
        {
            // Hiding raises hideLoaderSliderControl instead of touching slider values.
            if (hideLoaderSliderControl != null)
            {
                hideLoaderSliderControl.Invoke();
            }
        }
        if (flag)
        {
            // The masks are shown and hidden by scaling them to one or zero, not by deactivating
            // them.
            crankSliderMask.transform.localScale = Vector3.one;
            shovelSliderMask.transform.localScale = Vector3.one;
        }
        if (!flag)
        {
            crankSliderMask.transform.localScale = Vector3.zero;
            shovelSliderMask.transform.localScale = Vector3.zero;
        }
    }

    public void ToggleControlRoot(bool flag)
    {
        if (controlRoots != null)
        {
            controlRoots.SetActive(flag);
        }
    }

    /// <summary>
    /// Every entry whose eventName matches is invoked, so duplicate names all fire. An unknown name
    /// does nothing.
    /// </summary>
    public List<TipEvent> tipEvents = new List<TipEvent>();
    public void OnTriggerTipEvent(string eventName)
    {
        for (int i = 0; i < tipEvents.Count; i++)
        {
            if (tipEvents[i].eventName == eventName)
            {
                tipEvents[i].Invoke();
            }
        }
    }
}
