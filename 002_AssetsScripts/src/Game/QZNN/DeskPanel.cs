/*
 * Runs the in-game desk overlay: the battery gauge, the bottom-note readout, the start banner, the
 * state image, a countdown and the exit, help, settings and recharge buttons. OnInit registers the
 * phone-state manager and subscribes UpdateBattery, and OnRemove drops that subscription. OnStart
 * wires the button clicks and fills the bottom-note text. GameStartAnim and SetTimer are
 * IEnumerators, so callers have to run them as coroutines. Only SetTimer writes the public field
 * t.
 */
using System.Collections;
using Assets.Loader.Scripts;
using Assets.Loader.Scripts.UI;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Game.LongHuDou.UI.LHDSettingpanel;
using Assets.Scripts.Manager;
using Assets.Scripts.Manager.Audio;
using Assets.Scripts.Module.EldatoChongZhi.Ui;
using Assets.Scripts.Module.EldatoHall.Mananger;
using Assets.Scripts.Module.PhoneState;
using Assets.Scripts.Module.Tool;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Game.QZNN
{
public class DeskPanel : NBasePanel
{
    public GameObject start;
    public GameObject back;
    public GameObject help;
    public Image state;
    public Text bitScore;
    public GameObject set;
    public Slider battery;
    public GameObject Recharge;
    public Text timer;
    public Text stateText;
	
    public GameObject MaskCollider;
	
    protected override void OnInit()
    {
	    // These are static flags on BaseNMaskCollider, so the values stay set for later readers;
	    // PlayerPanel.OnInit writes the same values.
	    BaseNMaskCollider.IsCollider = false;
	    BaseNMaskCollider.IsColor = false;
        GameSingle<PhoneStateManager>.Instance.Register();
        // Paired with the unsubscribe in OnRemove, so a removed panel stops receiving battery
        // strings.
        GameSingle<PhoneStateManager>.Instance.UpdateBatteryEvent += UpdateBattery;
    }

    protected override void OnRemove()
    {
        GameSingle<PhoneStateManager>.Instance.UpdateBatteryEvent -= UpdateBattery;
    }

    protected override void OnStart()
    {
        UGUIEventTriggerListener.Get(back).onClick += ExitGame;
        UGUIEventTriggerListener.Get(help).onClick += OnHelp;
        UGUIEventTriggerListener.Get(set).onClick += OnSet;
        UGUIEventTriggerListener.Get(Recharge).onClick += ChongZhi;
        // The room's bottomNote is scaled down by 1000 and shown with two decimals: 1500 becomes
        // "1.50".
        bitScore.text = (AlwaySingle<EldatoHallManager>.Instance.LastSelectRoomType.bottomNote / 1000f).ToString("0.00");
    }

    public IEnumerator GameStartAnim()
    {
        AlwaySingle<AudioManager>.Instance.PlayAloneSound("Common/NN/Audio/game_start");

        // The banner starts off-screen left at x -1500 and slides to x 0 over 1 s. After the wait
        // it slides out to x 1500, and y stays 24 throughout. The coroutine ends without waiting
        // for that last tween.
        start.transform.localPosition = new Vector3(-1500, 24, 0);
        start.transform.DOLocalMove(new Vector3(0, 24, 0), 1f);
        yield return new WaitForSeconds(1f);

        start.transform.DOLocalMove(new Vector3(1500, 24, 0), 1f);
    }


    public void ExitGame(GameObject go)
    {
        // Only desk state 2 asks for confirmation, and SendExitGame then runs only from the
        // dialog's confirm callback. Every other state exits at once.
        if (GameSingle<GameUIManager>.Instance.deskState == 2)
        {
            UGUITool.ShowDoubleMessage("您当前已开始游戏，退出游戏系统会自动帮您托管，不影响金币结算，确定退出游戏?",() => 
            {
                AlwaySingle<EldatoHallManager>.Instance.SendExitGame();
            });
        }
        else
        {
            AlwaySingle<EldatoHallManager>.Instance.SendExitGame();
        }
    }

    public void OnHelp(GameObject go)
    {
        // The rule page URL is AppConfig.WebUrl plus the rule path, with the last selected game's
        // id as the type parameter.
        UGUITool.ShowH5Panel(AppConfig.WebUrl +
            "/game/rule/rule.html?type=" + AlwaySingle<EldatoHallManager>.Instance.LastSelectGame.id
            ,true);
    }

    public void OnSet(GameObject go)
    {
        AlwaySingle<NuiManager>.Instance.AddStaticPanel<LHDSettingPanel>(typeof(LHDSettingPanel), true);
    }

    public void SetState(int state)
    {
        // -1 hides the image. Any other value loads a sprite named after it, so state 3 loads
        // "Common/NN/Image/MPQZ/wait_3" and shows it.
        if (state == -1)
        {
            this.state.gameObject.SetActive(false);
        }
        else
        {
            string str = "Common/NN/Image/MPQZ/";
            this.state.sprite = ResourceManager.LoadABSprite(str + "wait_" + state);
            this.state.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Input is "level" or "level|flag". For "45|1" child 2 is shown and the fill turns green. For
    /// "15" child 2 is hidden and the fill is red; "99" is green, and "50" is white. The slider
    /// value is always set to the level.
    /// </summary>
    void UpdateBattery(string battery)
    {
        string[] batteryArr = battery.Split('|');
        var batteryNum = float.Parse(batteryArr[0]);
        
        if (batteryArr.Length > 1 && float.Parse(batteryArr[1]) == 1)
        {
            this.battery.transform.GetChild(2).gameObject.SetActive(true);
            this.battery.fillRect.GetComponent<Image>().color = new Color(50/255f,215/255f,21/255f);
        }
        else
        {
            this.battery.transform.GetChild(2).gameObject.SetActive(false);
            if (batteryNum < 20)
            {
                this.battery.fillRect.GetComponent<Image>().color = new Color(215/255f,28/255f,21/255f);
            }
            else if (batteryNum >= 99)
            {
                this.battery.fillRect.GetComponent<Image>().color = new Color(50/255f,215/255f,21/255f);;
            }
            else
            {
                this.battery.fillRect.GetComponent<Image>().color = new Color(1,1,1);;
            }
        }
        
        this.battery.value = batteryNum;
    }

    /// <summary>
    /// Holds the remaining seconds of the current SetTimer run; its value is overwritten when a run
    /// starts.
    /// </summary>
    public float t = 5;
    public IEnumerator SetTimer(int time,string state)
    {
        // Waits 0.1 s before t, the texts and the parent are set.
        yield return new WaitForSeconds(0.1f);
        t = time;
        stateText.text = state;
        timer.text = t.ToString();
        stateText.transform.parent.setActive(true);
        // Each 0.05 s step subtracts 0.05 and shows the truncated value. With time 3, "3" shows
        // briefly, "2" appears after the first step, and "1" appears once t falls below 2. The
        // parent is hidden once t drops under 1, about 2 s in.
        while ((int) t > 0)
        {
            yield return new WaitForSeconds(0.05f);
            t -= 0.05f;
            timer.text = ((int) t).ToString();
        }

        stateText.transform.parent.setActive(false);
    }
    public void ChongZhi(GameObject btn)
    {
        // The recharge panel's parent is scaled to 0.9 and moved under the scene object found by
        // the name "LastPanel". The reparenting therefore needs that object to exist when the
        // button is clicked.
        var panel = AlwaySingle<NuiManager>.Instance.AddStaticPanel<ChongZhiPanel>(typeof(ChongZhiPanel)).transform;
        panel.parent.localScale = new Vector3(0.9f,0.9f,0.9f);
        panel.parent.SetParent(GameObject.Find("LastPanel").transform);
    }
}
}
