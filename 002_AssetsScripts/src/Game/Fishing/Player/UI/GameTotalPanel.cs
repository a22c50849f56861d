/*
 * Runs the in-game side menu. An arrow button slides the menu between an expanded and a collapsed
 * layout, and the other buttons open recharge, settings and fish-type panels or a confirm dialog
 * that leaves the game. The value field holds the expanded state; Arrow flips it, hides or later
 * re-shows OutRoot, and tweens ArrowButton and InerRoot over 0.5 s. On the IphoneX resolution
 * type, FixedUpdate records the device orientation and writes the matching positions directly, and
 * Arrow uses that recorded orientation to pick its tween targets.
 */
using UnityEngine;
using XLua;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;
using foundation;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Core;
using Assets.Scripts.Core.Common;
using Assets.Scripts.Game.Fishing.Manager;
using Assets.Scripts.Game.Fishing.Fish.View;
using Assets.Scripts.Game.Fishing.Bullet.View;
using Assets.Scripts.Game.Fishing.Fish;
using Assets.Scripts.Game.Fishing.Player.UI;
using Assets.Scripts.Module.EldatoChongZhi.Ui;
using Assets.Scripts.Module.EldatoHall.Mananger;
using Assets.Scripts.Module.Tool;
namespace Assets.Scripts.Game.Fishing.Player.UI
{
public class GameTotalPanel : NBasePanel
{	  
    /// <summary>
    /// True while expanded; OutRoot is hidden in that state.
    /// </summary>
    public bool value = false;
    public GameObject InerRoot;
    public GameObject OutRoot;

    public Button ArrowButton;
    public Image ArrowImage;

    public Button OutChargeButton;
    public Button ExChangeButton;
    public Button InerChargeButton;
    public Button FishTypeButton;
    public Button SettingButton;

    public Button LeveGameButton;

    /// <summary>
    /// Stays LandscapeLeft unless FixedUpdate, on IphoneX, sees LandscapeRight; Arrow reads it to
    /// choose its offsets.
    /// </summary>
    public UnityEngine.DeviceOrientation deviceOrientation= UnityEngine.DeviceOrientation.LandscapeLeft;

    protected override void OnStart()
    {
        BaseNMaskCollider.IsColor = false;
        BaseNMaskCollider.IsCollider = false;

    }

    void FixedUpdate()
    {
        // On every other resolution type the layout is left to Arrow's tweens.
        if (DiveceReslutionAdpter.CheckReslution() != DiveceReslutionAdpter.ReslutionType.IphoneX)
            return;

        // Portrait, flat or unknown orientations match neither branch and leave the positions and
        // deviceOrientation unchanged.
        if (Input.deviceOrientation == UnityEngine.DeviceOrientation.LandscapeRight)
        {
            deviceOrientation = UnityEngine.DeviceOrientation.LandscapeRight;
            if (value)
            {
                // LandscapeRight shifts the arrow further left than LandscapeLeft does: expanded
                // -140 vs -98.5 (41.5 more), collapsed -60 vs -23.5 (36.5 more).
                ArrowButton.transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(-140f, 0f);
                InerRoot.GetComponent<RectTransform>().anchoredPosition = new Vector2(-98.5f, 0);
            }
            else
            {
                ArrowButton.transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(-60, 0f);
                OutRoot.GetComponent<RectTransform>().anchoredPosition = new Vector2(-35, 0f);
                InerRoot.GetComponent<RectTransform>().anchoredPosition = new Vector2(23.5f, 0);
            }
        }
        else if(Input.deviceOrientation == UnityEngine.DeviceOrientation.LandscapeLeft)
        {
            deviceOrientation = UnityEngine.DeviceOrientation.LandscapeLeft;
            if (value)
            {
                ArrowButton.transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(-98.5f, 0f);
                InerRoot.GetComponent<RectTransform>().anchoredPosition = new Vector2(-57, 0);
            }
            else
            {
                // Unlike the LandscapeRight branch, collapsed LandscapeLeft does not write
                // InerRoot.
                ArrowButton.transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(-23.5f, 0);
                OutRoot.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
            }
        }

    }




    protected override void OnInit()
    {
        ArrowButton.onClick.AddListener(Arrow);
        OutChargeButton.onClick.AddListener(OutCharge);
        ExChangeButton.onClick.AddListener(ExChange);
        InerChargeButton.onClick.AddListener(InerCharge);
        FishTypeButton.onClick.AddListener(FishType);
        SettingButton.onClick.AddListener(Setting);
        LeveGameButton.onClick.AddListener(LeveButton);
        // The listener is added in OnInit and taken away in OnRemove.
        GameSingle<FishGameManager>.Instance.addEventListener("PlayerNoMoney", PlayerNoMoney);
    }

    /// <summary>
    /// Shares the event with PlayerPanel, which switches off auto and lock; this side opens
    /// ChongZhiPanel at 0.85 scale.
    /// </summary>
    private void PlayerNoMoney(foundation.EventX obj)
    {
        NuiManager.Instance.AddStaticPanel<ChongZhiPanel>().transform.parent.localScale = new Vector3(0.85f, 0.85f, 1);
    }

    protected override void OnRemove()
    {
        GameSingle<FishGameManager>.Instance.removeEventListener("PlayerNoMoney", PlayerNoMoney);
    }

    private void Arrow()
    {
        value = !value;
        if (value)
        {
            // OutRoot hides at once on expand; on collapse it returns after 0.5 s, the same
            // duration as the tweens.
            OutRoot.SetActive(!value);
        }
        else
        {
            Invoke("InvokeOpenOutPanel",0.5f);
        }
        if (value)
        {
            ArrowImage.transform.eulerAngles = new Vector3(0, 0, 0);
            // The LandscapeRight targets are used only when both the recorded orientation and the
            // IphoneX check hold, and they match the positions FixedUpdate writes.
            if (deviceOrientation == UnityEngine.DeviceOrientation.LandscapeRight && DiveceReslutionAdpter.CheckReslution() == DiveceReslutionAdpter.ReslutionType.IphoneX)
            {
                DOTween.To(() => ArrowButton.transform.GetComponent<RectTransform>().anchoredPosition, x => ArrowButton.transform.GetComponent<RectTransform>().anchoredPosition = x, new Vector2(-140f, 0f), 0.5f);
                DOTween.To(() => InerRoot.transform.GetComponent<RectTransform>().anchoredPosition, x => InerRoot.transform.GetComponent<RectTransform>().anchoredPosition = x, new Vector2(-98.5f, 0f), 0.5f);
            }
            else
            { 
                DOTween.To(() => ArrowButton.transform.GetComponent<RectTransform>().anchoredPosition, x => ArrowButton.transform.GetComponent<RectTransform>().anchoredPosition = x, new Vector2(-98.5f, 0f), 0.5f);
                DOTween.To(() => InerRoot.transform.GetComponent<RectTransform>().anchoredPosition, x => InerRoot.transform.GetComponent<RectTransform>().anchoredPosition = x, new Vector2(-57f, 0f), 0.5f);
            }
        }
        else
        {
            ArrowImage.transform.eulerAngles = new Vector3(0, 0, 180);
            if (deviceOrientation == UnityEngine.DeviceOrientation.LandscapeRight && DiveceReslutionAdpter.CheckReslution() == DiveceReslutionAdpter.ReslutionType.IphoneX)
            {
                DOTween.To(() => ArrowButton.transform.GetComponent<RectTransform>().anchoredPosition, x => ArrowButton.transform.GetComponent<RectTransform>().anchoredPosition = x, new Vector2(-60f, 0f), 0.5f);
                DOTween.To(() => InerRoot.transform.GetComponent<RectTransform>().anchoredPosition, x => InerRoot.transform.GetComponent<RectTransform>().anchoredPosition = x, new Vector2(23.5f, 0f), 0.5f);
            }
            else
            { 
                DOTween.To(() => ArrowButton.transform.GetComponent<RectTransform>().anchoredPosition, x => ArrowButton.transform.GetComponent<RectTransform>().anchoredPosition = x, new Vector2(-23.5f, 0f), 0.5f);
                DOTween.To(() => InerRoot.transform.GetComponent<RectTransform>().anchoredPosition, x => InerRoot.transform.GetComponent<RectTransform>().anchoredPosition = x, new Vector2(23.5f, 0f), 0.5f);
            }
        }
    }

    /// <summary>
    /// Called by name through Invoke in Arrow, so renaming it means changing that string too.
    /// </summary>
    private void InvokeOpenOutPanel()
    {
        OutRoot.SetActive(true);
    }

    /// <summary>
    /// Confirming the dialog calls SendExitGame directly, and the dialog's parent is scaled to
    /// 0.75.
    /// </summary>
    private void LeveButton()
    {
        (UGUITool.ShowDoubleMessage("真的不再多玩一会了吗土豪？", EldatoHallManager.Instance.SendExitGame)).transform.parent.localScale = new Vector3(0.75f, 0.75f, 1);
    }

    /// <summary>
    /// Confirm callback of ExChange: the EldatoDuiHuan jump target is set before the exit request
    /// goes out.
    /// </summary>
    private void LeveAction()
    {
        EldatoHallManager.Instance.SetJumpToModule(Core.Register.HallModuleType.EldatoDuiHuan);
        EldatoHallManager.Instance.SendExitGame();
    }

	//设置
	private void Setting()
    {
        (NuiManager.Instance.AddStaticPanel<Assets.Scripts.Game.LongHuDou.UI.LHDSettingpanel.LHDSettingPanel>()).transform.parent.localScale = new Vector3(0.75f, 0.75f, 1);
    }

    private void FishType()
    {
        NuiManager.Instance.AddStaticPanel<FishTypePanel>();
    }

    /// <summary>
    /// InerCharge and OutCharge both open ChongZhiPanel at 0.75 scale, smaller than the 0.85 used
    /// when the player runs out of money.
    /// </summary>
    private void InerCharge()
    {
        (NuiManager.Instance.AddStaticPanel<ChongZhiPanel>()).transform.parent.localScale = new Vector3(0.75f, 0.75f, 1);
    }

    /// <summary>
    /// Confirming runs LeveAction, which also sets the hall jump target, instead of calling
    /// SendExitGame alone.
    /// </summary>
    private void ExChange()
    {
        (UGUITool.ShowDoubleMessage("兑换需要离开渔场才可以，确定要离开吗？", LeveAction)).transform.parent.localScale = new Vector3(0.75f, 0.75f, 1);
    }

    private void OutCharge()
    {
        (NuiManager.Instance.AddStaticPanel<ChongZhiPanel>()).transform.parent.localScale = new Vector3(0.75f, 0.75f, 1);

    }
    }
}
