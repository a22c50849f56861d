/*
 * Drives the local player's auto-shoot and lock toggles for the seat rows under this panel.
 * OnStart gathers the PlayerItem children, hands the array to FishGameManager and subscribes to
 * its "PlayerNoMoney" event, which OnRemove takes away again. Both button handlers index the array
 * by MySeat - 1, so seats are 1-based and must match child order. Each handler keeps its button's
 * first child active as an on/off marker in step with the item's flag, and PlayerNoMoney forces
 * both toggles off.
 */
using UnityEngine;
using XLua;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;
using foundation;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Core;
using Assets.Scripts.Game.Fishing.Manager;
using Assets.Scripts.Game.Fishing.Fish.View;
using Assets.Scripts.Game.Fishing.Bullet.View;
using Assets.Scripts.Game.Fishing.Fish;
using Assets.Scripts.Game.Fishing.Player.UI;
using Assets.Scripts.Module.EldatoChongZhi.Ui;
using Assets.Scripts.Game.Fishing;
using Assets.Scripts.Game.Fishing.Player;
namespace Assets.Scripts.Game.Fishing.Player
{
public class PlayerPanel : NBasePanel
{	
    public PlayerItem[] PlayerList;
    public Button LockBtn;
    public Button AutoShootBtn;
     
    protected override void OnStart()
    {
        BaseNMaskCollider.IsColor = false;
        BaseNMaskCollider.IsCollider = false;
        AutoShootBtn.onClick.AddListener(AutoShootClick);
        LockBtn.onClick.AddListener(LockClick);
        // The order follows the hierarchy, and FishGameManager reads this same array through
        // PlayerItem.
        PlayerList = transform.GetComponentsInChildren<PlayerItem>();
        GameSingle<FishGameManager>.Instance.PlayerItem = PlayerList;
        GameSingle<FishGameManager >.Instance.addEventListener("PlayerNoMoney", PlayerNoMoney);

    }

    /// <summary>
    /// GameTotalPanel listens to the same event and opens the recharge panel; here only this seat's
    /// auto and lock state and both button markers are reset.
    /// </summary>
    private void PlayerNoMoney(foundation.EventX obj)
    {
        AutoShootBtn.transform.GetChild(0).gameObject.SetActive(false);
        LockBtn.transform.GetChild(0).gameObject.SetActive(false);
        PlayerList[GameSingle<FishGameManager>.Instance.MySeat - 1].isLocking = false;
        PlayerList[GameSingle<FishGameManager>.Instance.MySeat - 1].isAuto = false;
        PlayerList[GameSingle<FishGameManager>.Instance.MySeat - 1].ClosePointLocked();

    }

    protected override void OnInit()
    {
    }

    protected override void OnRemove()
    {
        GameSingle<FishGameManager>.Instance.removeEventListener("PlayerNoMoney", PlayerNoMoney);
    }

	//自动发射
	private void AutoShootClick()
    {
        if (PlayerList == null)
            return;
        
        // The return happens only when init has not succeeded and gold is below BulletConst; in
        // every other case, including a successful init, the toggle goes ahead.
        if(!GameSingle<FishGameManager>.Instance.InitSucced&& PlayerList[GameSingle<FishGameManager>.Instance.MySeat - 1].NowPlayerGold<GameSingle<FishGameManager>.Instance.BulletConst)
        {
            return;
        }

        // The marker is set to the new state before the flag flips: was auto → marker off, was
        // manual → marker on.
        if (PlayerList[GameSingle<FishGameManager>.Instance.MySeat - 1].isAuto)
            AutoShootBtn.transform.GetChild(0).gameObject.SetActive(false);
        else
            AutoShootBtn.transform.GetChild(0).gameObject.SetActive(true);
        
        PlayerList[GameSingle<FishGameManager>.Instance.MySeat - 1].isAuto = !PlayerList[GameSingle<FishGameManager>.Instance.MySeat - 1].isAuto;
    }

    //锁定事件
    private void LockClick()
    {
        if (PlayerList == null)
            return;
        // Same guard as in AutoShootClick.
        if (!GameSingle<FishGameManager>.Instance.InitSucced && PlayerList[GameSingle<FishGameManager>.Instance.MySeat - 1].NowPlayerGold < GameSingle<FishGameManager>.Instance.BulletConst)
        {
            return;
        }

        // isLocking marks lock mode; turning it off also clears isLocked, hides LockEffect and
        // closes the pointer lock on the item.
        if (PlayerList[GameSingle<FishGameManager>.Instance.MySeat - 1].isLocking)
        {
            PlayerList[GameSingle<FishGameManager>.Instance.MySeat - 1].isLocked = false;
            PlayerList[GameSingle<FishGameManager>.Instance.MySeat - 1].isLocking = false;
            PlayerList[GameSingle<FishGameManager>.Instance.MySeat - 1].LockEffect.gameObject.SetActive(false);
            PlayerList[GameSingle<FishGameManager>.Instance.MySeat - 1].ClosePointLocked();
            LockBtn.transform.GetChild(0).gameObject.SetActive(false);

            // Only the off path dispatches BtnLockClick, telling listeners that this player
            // (MyPlayerId) now has islock false.
            LocalSelectLockData data = new LocalSelectLockData();
            data.islock = false;
            data.playerid = GameSingle<FishGameManager>.Instance.MyPlayerId;
            GameSingle<FishGameManager>.Instance.simpleDispatch("BtnLockClick", data);
        }
        
        else
        {
            // Turning lock on only arms lock mode and shows the effect; no event is sent here.
            PlayerList[GameSingle<FishGameManager>.Instance.MySeat - 1].LockEffect.gameObject.SetActive(true);
            PlayerList[GameSingle<FishGameManager>.Instance.MySeat - 1].isLocking = true;
            LockBtn.transform.GetChild(0).gameObject.SetActive(true);
        }
    }
}
}
