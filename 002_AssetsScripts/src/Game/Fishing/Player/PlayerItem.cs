/*
 * Runs one seat of the fishing table. It binds the seat's UI to whichever player the server puts
 * there and tracks that player's gold, gun level and cost multiplier. Game-manager events are
 * hooked up in Awake: PlayerDatas and PlayerGetIn fill the seat, while PlayerGetout and ClearData
 * empty it. The local player and bot seats spend gold, reserve a bullet slot and send fire
 * requests themselves, per click in InputClick or on the AutoShoot timer. Other humans' shots are
 * replayed from server echoes in OtherPlayersNoamlShoot. FixedUpdate, both shooting paths and the
 * bot actions share the lock state in isLocked and LockedFish.
 */
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Core.Common;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Game.Fishing.Bullet;
using Assets.Scripts.Game.Fishing.Bullet.Mananger;
using Assets.Scripts.Game.Fishing.Fish.Mananger;
using Assets.Scripts.Game.Fishing.Fish.View;
using Assets.Scripts.Game.Fishing.Manager;
using Assets.Scripts.Game.Fishing.Ui;
using Assets.Scripts.Game.GameTool;
using Assets.Scripts.Manager.Audio;
using Assets.Scripts.Manager.NetWork.Manager;
using Assets.Scripts.Manager.PlayerPrefs;
using Assets.Scripts.Module.Common.Manager;
using Assets.Scripts.Module.EldatoHall.Mananger;
using Assets.Scripts.Module.Tool.iOSTool;
using Assets.Scripts.NetWork.Fishing;
using Assets.Scripts.NetWork.SDModel;
using Assets.Scripts.Tools;
using DG.Tweening;
using foundation;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Game.Fishing.Player
{
    using Bullet = Assets.Scripts.Game.Fishing.Bullet.Bullet;

    /// <summary>
    /// Must be a MonoBehaviour because it relies on Awake/Start/FixedUpdate, coroutines, Invoke and
    /// inspector-wired UI references.
    /// </summary>
    public class PlayerItem : MonoBehaviour
    {
        /// <summary>
        /// Set to -1 when the seat is empty; every event handler compares incoming ids against it
        /// to decide whether the event belongs to this seat.
        /// </summary>
        public long PlayerID;
        /// <summary>
        /// Seat number as used by the server's station field. Seats 3 and 4 get mirrored angles and
        /// flipped UI offsets, and the seat also prefixes bullet ids.
        /// </summary>
        public int Seat;
        /// <summary>
        /// Index 0..6 into the gun sprites and cost colours; SetLevel adds 1 when building sprite
        /// paths, so level 0 loads the "01" assets.
        /// </summary>
        public int GunLevel;
        public int VipLevel;
        /// <summary>
        /// Cost multiplier sent as times in fire requests; the add/reduce buttons keep it cycling
        /// within 1..10, while bot control messages set it directly from bomb_times.
        /// </summary>
        public int GunTimes;
        /// <summary>
        /// Client-side running balance: shots subtract BulletConst * GunTimes immediately, and
        /// server values overwrite it in GetGold, OnSetMoney, PlayerDatas and PlayerGetIn.
        /// </summary>
        public long NowPlayerGold;
        public int BulletCost;
        /// <summary>
        /// Twenty bullet slots for this seat: 0 means free and 1 means in flight, so at most twenty
        /// of this seat's bullets can be outstanding before firing is refused.
        /// </summary>
        public int[] MyBulletIds;
        public Text NameText;
        public Text GoldText;
        public Text GetGoldText;
        public Text BulletCostText;
        public Button AddBulletCost;
        public Button ReduceBulletCost;
        public Image GunImage;
        public Image GunBg;
        public Image LockEffect;
        public Button ChangeGunType;
        public Slider LockPointSlider;
        public Transform LockPoint;
        public Transform GunParentTransform;
        public GameObject Gun;
        public GameObject ActivePanel;
        public GameObject WaitPanel;
        public GameObject PlayerInfo;
        /// <summary>
        /// Last aim direction as a normalized vector; AutoShoot fires along it when not locked, so
        /// it must be set before isAuto is turned on.
        /// </summary>
        public Vector2 LastDirVector2;
        /// <summary>
        /// Gun position in the game root's local space, captured once in Start and used as the
        /// origin for every aiming calculation.
        /// </summary>
        public Vector2 GunPosVector2;
        private GameObject LocalArrow;
        [SerializeField]
        internal bool isLocal;
        [SerializeField]
        internal bool isRobot;
        [SerializeField]
        internal bool isAuto;
        [SerializeField]
        internal bool isLocking;
        [SerializeField]
        internal bool isLocked;
        [SerializeField]
        internal bool isShooting;
        /// <summary>
        /// Current bot behaviour selected by RobbotControl and executed by the RobotAction loop; 0
        /// means idle.
        /// </summary>
        [SerializeField]
        internal int RobotActionCode;
        public FishView LockedFish;
        /// <summary>
        /// Server id of the locked fish, sent as fish_id in focused fire requests and compared
        /// against incoming echoes to detect a new target.
        /// </summary>
        public int LockedFishId;
        /// <summary>
        /// Delay between RobotAction loop iterations; each bot action sets its own value.
        /// </summary>
        private float ActionTime;
        private Coroutine robotShootRoutine;
        private Coroutine robotActionRoutine;

        /// <summary>
        /// Registers all game-manager listeners once per component lifetime, so seat filling and
        /// clearing later only toggles per-player state on the same object.
        /// </summary>
        private void Awake()
        {
            GunTimes = 1;
            // Every slot starts at 0, i.e. free.
            MyBulletIds = new int[20];
            BulletCost = GameSingle<FishGameManager>.Instance.BulletConst;
            GameSingle<FishGameManager>.Instance.addEventListener("OtherPlayersNoamlShoot", new System.Action<EventX>(OtherPlayersNoamlShoot), 0);
            GameSingle<FishGameManager>.Instance.addEventListener("PlayerDatas", new System.Action<EventX>(PlayerDatas), 0);
            GameSingle<FishGameManager>.Instance.addEventListener("PlayerGetIn", new System.Action<EventX>(PlayerGetIn), 0);
            GameSingle<FishGameManager>.Instance.addEventListener("PlayerGetOut", new System.Action<EventX>(PlayerGetout), 0);
            GameSingle<FishGameManager>.Instance.addEventListener("RobbotControl", new System.Action<EventX>(RobbotControl), 0);
            GameSingle<FishGameManager>.Instance.addEventListener("PlayerGetGlod", new System.Action<EventX>(GetGold), 0);
            GameSingle<FishGameManager>.Instance.addEventListener("PlayerGetGlodEffect", new System.Action<EventX>(GetGoldEffect), 0);
            GameSingle<FishGameManager>.Instance.addEventListener("ReconnectionGame", new System.Action<EventX>(ClearData), 0);
            AlwaySingle<EldatoHallManager>.Instance.addEventListener("SetMoney", new System.Action<EventX>(OnSetMoney), 0);
        }

        private void Start()
        {
            // The gun is temporarily moved under the game root so its localPosition reads in that
            // root's space, then put back under its own parent; the visual hierarchy is unchanged
            // but GunPosVector2 is comparable with aim targets.
            Gun.transform.SetParent(GameSingle<FishingTool>.Instance.GetGameRoot.transform);
            GunPosVector2 = Gun.transform.localPosition;
            Gun.transform.SetParent(GunParentTransform.transform);
            AddBulletCost.onClick.AddListener(AddCostBtnClick);
            ReduceBulletCost.onClick.AddListener(ReducCostBtnClick);
            // On the notched-screen layout the gold panel is nudged inward by 30 units
            // horizontally, and down for seats 1 and 2 or up for seats 3 and 4; other seat numbers
            // keep the prefab position.
            if (DiveceReslutionAdpter.CheckReslution() == DiveceReslutionAdpter.ReslutionType.IphoneX)
            {
                if (Seat == 1)
                {
                    GoldText.transform.parent.GetComponent<RectTransform>().anchoredPosition = new Vector2(30f, -16.5f);
                    return;
                }
                if (Seat == 2)
                {
                    GoldText.transform.parent.GetComponent<RectTransform>().anchoredPosition = new Vector2(-30f, -16.5f);
                    return;
                }
                if (Seat == 3)
                {
                    GoldText.transform.parent.GetComponent<RectTransform>().anchoredPosition = new Vector2(30f, 16.5f);
                    return;
                }
                if (Seat == 4)
                {
                    GoldText.transform.parent.GetComponent<RectTransform>().anchoredPosition = new Vector2(-30f, 16.5f);
                }
            }
        }

        /// <summary>
        /// Runs only while a fish is locked: it keeps the gun pointed at the fish and stretches the
        /// lock line to match the distance.
        /// </summary>
        private void FixedUpdate()
        {
            if (!isLocked)
            {
                return;
            }
            // Drops the lock as soon as the fish is gone, has left the screen area, or can no
            // longer be hit because its collider is off.
            if (LockedFish == null || LockedFish.IsBeyond || !LockedFish._boxCollider2D.enabled)
            {
                isLocked = false;
                LockedFish = null;
                ClosePointLocked();
                return;
            }
            OpenPointLocked();
            Vector2 dir = LockedFish.PointVector3 - GunPosVector2;
            float distance = Vector3.Distance(LockedFish.PointVector3, GunPosVector2);
            dir.Normalize();
            // Converts the direction into a z rotation where the gun's up vector points along dir:
            // for (0,1) atan2 is 0 and the angle is 360 (straight up), for (1,0) atan2 is 90 and
            // the angle is 270 (pointing right).
            float angle = 360f - Mathf.Atan2(dir.x, dir.y) * Mathf.Rad2Deg;
            // The slider shows the lock line length as distance scaled by 1/1000, e.g. a fish 500
            // units away gives 0.5.
            LockPointSlider.value = distance / 1000f;
            Gun.transform.localEulerAngles = new Vector3(0f, 0f, angle);
        }

        private void OnDestroy()
        {
            // Stops AutoShoot, GunShootEffect and any bot loops so none of them touch this
            // component after destruction.
            StopAllCoroutines();
            AlwaySingle<EldatoHallManager>.Instance.removeEventListener("SetMoney", new System.Action<EventX>(OnSetMoney));
        }

        /// <summary>
        /// Only the seat owned by this client reacts to a top-up; it copies the balance from the
        /// shared user data rather than adjusting the local count.
        /// </summary>
        private void OnSetMoney(EventX obj)
        {
            if (PlayerID == GameSingle<FishGameManager>.Instance.MyPlayerId)
            {
                Debug.Log("充值成功，金额：" + CommonManager.UserData.gold.ToString());
                NowPlayerGold = CommonManager.UserData.gold;
                GoldText.text = SetMyMoneyTimes(NowPlayerGold).ToString(GameSingle<FishGameManager>.Instance.KeepDecimalPlaces);
            }
        }

        /// <summary>
        /// Puts the seat back to the waiting state before a reconnection repopulates it. It
        /// detaches every listener that PlayerDatas may have added for the local player, so the
        /// next broadcast does not register duplicates.
        /// </summary>
        private void ClearData(EventX obj)
        {
            MyBulletIds = new int[20];
            PlayerID = -1L;
            isLocal = false;
            isRobot = false;
            ActivePanel.SetActive(false);
            WaitPanel.SetActive(true);
            AddBulletCost.gameObject.SetActive(false);
            ReduceBulletCost.gameObject.SetActive(false);
            ChangeGunType.onClick.RemoveListener(ChangeGun);
            GunImage.GetComponent<Button>().onClick.RemoveListener(OpenChangeGunBtn);
            GunImage.GetComponent<Button>().onClick.RemoveListener(OpenPlayerInfo);
            GameSingle<InputManager>.Instance.removeEventListener("InputClickEvent", new System.Action<EventX>(InputClick));
            GameSingle<FishGameManager>.Instance.removeEventListener("PlayerChangeGun", new System.Action<EventX>(SetLevelByEvent));
            Debug.Log("清除玩家信息，ID：" + PlayerID.ToString() + "，：座位号：" + Seat.ToString());
        }

        /// <summary>
        /// Handles the full player-list broadcast. Each seat scans the list for its own station,
        /// and PlayerDatas also sets up local-only input and listeners when the entry belongs to
        /// this client.
        /// </summary>
        private void PlayerDatas(EventX obj)
        {
            Debug.Log("广播玩家信息:" + Seat.ToString());
            // Restarting every coroutine here means a repeated broadcast does not stack a second
            // GunShootEffect or AutoShoot loop on the same seat.
            StopAllCoroutines();
            StartCoroutine(GunShootEffect());
            foreach (PlayerBase player in (List<PlayerBase>)obj.mData)
            {
                if (player.station != Seat)
                {
                    continue;
                }
                ActivePanel.SetActive(true);
                VipLevel = player.vip_level;
                GunLevel = VipLevel > 6 ? 6 : VipLevel;
                PlayerID = player.roleId;
                NowPlayerGold = player.gold;
                WaitPanel.SetActive(false);
                NameText.text = player.nick_name;
                GoldText.text = SetMyMoneyTimes(NowPlayerGold).ToString(GameSingle<FishGameManager>.Instance.KeepDecimalPlaces);
                if (PlayerID == GameSingle<FishGameManager>.Instance.MyPlayerId)
                {
                    // AutoShoot is started only for the local player here; bot seats get theirs
                    // from RobbotControl, and other humans never run it because their shots arrive
                    // as echoes.
                    StartCoroutine(AutoShoot());
                    GameDebug.LogGame("玩家启动自动射击");
                    isLocal = true;
                    AddBulletCost.gameObject.SetActive(true);
                    ReduceBulletCost.gameObject.SetActive(true);
                    ChangeGunType.onClick.AddListener(ChangeGun);
                    GunImage.GetComponent<Button>().onClick.AddListener(OpenChangeGunBtn);
                    GameSingle<InputManager>.Instance.addEventListener("InputClickEvent", new System.Action<EventX>(InputClick), 0);
                    GameSingle<FishGameManager>.Instance.addEventListener("PlayerChangeGun", new System.Action<EventX>(SetLevelByEvent), 0);
                    FirstInGameUI();
                }
                else
                {
                    GunImage.GetComponent<Button>().onClick.AddListener(OpenPlayerInfo);
                    SetPlayerInfoUI(player.nick_name, player.vip_level, player.head_icon, player.head_frame, player.city);
                }
                // A stored value of 0 is treated as "no saved choice", so the capped VIP level is used.
                // Because of this, a saved level of 0 is never restored.
                int savedLevel = AlwaySingle<PlayerPrefsManager>.Instance.GetIntPrefs(PlayerID.ToString() + ":GunLevel");
                if (savedLevel == 0)
                {
                    SetLevel(GunLevel);
                }
                else
                {
                    SetLevel(savedLevel);
                }
            }
        }

        /// <summary>
        /// Fills an empty seat when another player joins. The newcomer is treated as remote, so
        /// they get the info popup on gun tap and the base cost display with no multiplier.
        /// </summary>
        private void PlayerGetIn(EventX obj)
        {
            PlayerBase player = (PlayerBase)obj.mData;
            if (player.station != Seat)
            {
                return;
            }
            // A fresh slot array so bullet ids left over from the previous occupant are not
            // counted against the new one.
            MyBulletIds = new int[20];
            PlayerID = player.roleId;
            NameText.text = player.nick_name;
            NowPlayerGold = player.gold;
            GoldText.text = SetMyMoneyTimes(player.gold).ToString(GameSingle<FishGameManager>.Instance.KeepDecimalPlaces);
            VipLevel = player.vip_level;
            // As in PlayerDatas, the VIP level is capped at 6.
            GunLevel = VipLevel > 6 ? 6 : VipLevel;
            string color = ChangeBulletCostTextColor(GunLevel);
            BulletCostText.text = color + SetMyMoneyTimes(GameSingle<FishGameManager>.Instance.BulletConst).ToString(GameSingle<FishGameManager>.Instance.KeepDecimalPlaces) + "</color>";
            PlayerID = player.roleId;
            ActivePanel.SetActive(true);
            WaitPanel.SetActive(false);
            SetLevel(GunLevel);
            GunImage.GetComponent<Button>().onClick.AddListener(OpenPlayerInfo);
            SetPlayerInfoUI(player.nick_name, player.vip_level, player.head_icon, player.head_frame, player.city);
        }

        /// <summary>
        /// Empties the seat if the leaving player is this seat's occupant. For a bot, its shoot and
        /// action loops are stopped and its behaviour is reset through RobotAction6 before the flag
        /// is cleared.
        /// </summary>
        private void PlayerGetout(EventX obj)
        {
            long playerId = (long)obj.mData;
            if (PlayerID == playerId)
            {
                PlayerID = -1L;
                if (isRobot)
                {
                    // These handles are only assigned in RobbotControl, which is why this runs
                    // only for seats already marked as bots.
                    StopCoroutine(robotShootRoutine);
                    StopCoroutine(robotActionRoutine);
                    RobotAction6();
                }
                isRobot = false;
                ActivePanel.SetActive(false);
                WaitPanel.SetActive(true);
                ClosePointLocked();
                isLocked = false;
                LockEffect.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Applies a hit result from the server: cur_gold replaces the client-side balance, and the
        /// gained amount is shown separately in GetGoldText.
        /// </summary>
        private void GetGold(EventX obj)
        {
            PBHitRes hit = (PBHitRes)obj.mData;
            if (hit.player_id != PlayerID)
            {
                return;
            }
            NowPlayerGold = hit.cur_gold;
            GetGoldText.gameObject.SetActive(true);
            GetGoldText.text = "+" + SetMyMoneyTimes(hit.glod).ToString(GameSingle<FishGameManager>.Instance.KeepDecimalPlaces) + "元";
            GoldText.text = SetMyMoneyTimes(hit.cur_gold).ToString(GameSingle<FishGameManager>.Instance.KeepDecimalPlaces);
        }

        /// <summary>
        /// Spawns reward effects for this seat's hit; each creator filters on fish type itself, so
        /// at most one of them shows something for a given typeid.
        /// </summary>
        private void GetGoldEffect(EventX obj)
        {
            PBHitRes hit = (PBHitRes)obj.mData;
            if (hit.player_id != PlayerID)
            {
                return;
            }
            CreateGetGoldEffect(hit.glod, hit.typeid);
            CreateBigFishGetGoldEffect(hit.glod, hit.typeid, hit.player_id);
        }

        /// <summary>
        /// Echo of another seat's shot. The cost is deducted here for human seats, because only
        /// the local seat and bot seats deduct when they fire.
        /// </summary>
        private void OtherPlayersNoamlShoot(EventX obj)
        {
            // The local seat ignores its own echo because it already spawned the bullet and
            // deducted the cost when firing.
            PBFireRes fire = (PBFireRes)obj.mData;
            if (fire.player_id != PlayerID || isLocal)
            {
                return;
            }
            isShooting = true;
            if (!isRobot)
            {
                NowPlayerGold -= GameSingle<FishGameManager>.Instance.BulletConst * fire.times;
                GoldText.text = SetMyMoneyTimes(NowPlayerGold).ToString(GameSingle<FishGameManager>.Instance.KeepDecimalPlaces);
            }
            // Seats 3 and 4 face the other way, so the server angle is mirrored: for example 30
            // becomes 150 and -20 becomes 200.
            if (Seat == 3 || Seat == 4)
            {
                fire.angle = -fire.angle + 180;
            }
            Bullet bullet;
            if (fire.focus)
            {
                // A focused shot at a different fish switches this seat's lock to it. It also
                // broadcasts BtnLockClick so other listeners know which fish this player is
                // locking.
                if (LockedFishId != fire.fish_id)
                {
                    LockedFishId = fire.fish_id;
                    isLocked = true;
                    LockedFish = GameSingle<FishMananger>.Instance.GetFishToOnlyId(fire.fish_id);
                    LocalSelectLockData lockData = new LocalSelectLockData();
                    lockData.playerid = PlayerID;
                    lockData.islock = true;
                    lockData.fishid = fire.fish_id;
                    GameSingle<FishGameManager>.Instance.simpleDispatch("BtnLockClick", lockData);
                    LockEffect.gameObject.SetActive(true);
                }
                // A locked bullet is created along LastDirVector2 with the fish id as its target.
                bullet = new Bullet(PlayerID, GunPosVector2, LastDirVector2, fire.bullet_id, (BulletTypeEnum)GunLevel, fire.fish_id);
            }
            else
            {
                // An unfocused shot means the remote player has released the lock, so the lock is
                // cleared and announced before the free shot is replayed.
                if (isLocked)
                {
                    LocalSelectLockData unlockData = new LocalSelectLockData();
                    unlockData.playerid = PlayerID;
                    unlockData.islock = false;
                    GameSingle<FishGameManager>.Instance.simpleDispatch("BtnLockClick", unlockData);
                    isLocked = false;
                    LockedFish = null;
                    LockEffect.gameObject.SetActive(false);
                }
                Gun.transform.eulerAngles = new Vector3(0f, 0f, fire.angle);
                // The bullet direction is taken from the gun's rotation after applying the echoed
                // angle, so the replayed bullet leaves the barrel where it points.
                bullet = new Bullet(PlayerID, GunPosVector2, Gun.transform.localRotation * Vector3.up, fire.bullet_id, (BulletTypeEnum)GunLevel, -1);
                ClosePointLocked();
            }
            GameSingle<BulletMananger>.Instance.CreateBullet<Bullet>(bullet);
            // The cost label is coloured by the level carried in the echo, and its value is
            // BulletCost times the echoed multiplier.
            string color = ChangeBulletCostTextColor(fire.bullet_vip_id);
            BulletCostText.text = color + SetMyMoneyTimes(BulletCost * fire.times).ToString(GameSingle<FishGameManager>.Instance.KeepDecimalPlaces) + "</color>";
            // Only a change of gun level triggers SetLevel, which avoids replaying the gun-swap
            // tween on every shot.
            if (fire.bullet_vip_id == GunLevel)
            {
                return;
            }
            GunLevel = fire.bullet_vip_id;
            SetLevel(GunLevel);
        }

        /// <summary>
        /// Takes control of a bot seat for this client. The first message marks the player data as
        /// a bot and starts the bot's AutoShoot and RobotAction loops, and every message updates
        /// the multiplier and behaviour.
        /// </summary>
        private void RobbotControl(EventX obj)
        {
            PBControl control = (PBControl)obj.mData;
            if (control.playerId != PlayerID)
            {
                return;
            }
            if (!isRobot)
            {
                GameSingle<FishGameManager>.Instance.FindPlayerDataById(PlayerID).isrobot = true;
                robotShootRoutine = StartCoroutine(AutoShoot());
                robotActionRoutine = StartCoroutine(RobotAction());
            }
            isRobot = true;
            GunTimes = control.bomb_times;
            string color = ChangeBulletCostTextColor(GunLevel);
            BulletCostText.text = color + SetMyMoneyTimes(BulletCost * GunTimes).ToString(GameSingle<FishGameManager>.Instance.KeepDecimalPlaces) + "</color>";
            // Each control message first clears lock and auto state, so the new behaviour starts
            // from idle; action ids outside 1..5 leave RobotActionCode at 0.
            RobotAction6();
            switch (control.action_id)
            {
                case 1:
                    RobotActionCode = 1;
                    break;
                case 2:
                    RobotActionCode = 2;
                    break;
                case 3:
                    RobotActionCode = 3;
                    break;
                case 4:
                    RobotActionCode = 4;
                    break;
                case 5:
                    RobotActionCode = 5;
                    break;
            }
        }

        /// <summary>
        /// Runs forever for a bot seat, repeating the current behaviour every ActionTime seconds;
        /// code 0 does nothing and just waits.
        /// </summary>
        private IEnumerator RobotAction()
        {
            while (true)
            {
                switch (RobotActionCode)
                {
                    case 1:
                        RobotAction1();
                        break;
                    case 2:
                        RobotAction2();
                        break;
                    case 3:
                        RobotAction3();
                        break;
                    case 4:
                        RobotAction4();
                        break;
                    case 5:
                        RobotAction5();
                        break;
                    case 6:
                        RobotAction6();
                        break;
                }
                yield return new WaitForSeconds(ActionTime);
            }
        }

        /// <summary>
        /// Only shows the lock effect; it does not pick a fish or change any lock state.
        /// </summary>
        private void RobotAction1()
        {
            LockEffect.gameObject.SetActive(true);
        }

        /// <summary>
        /// Random.Range with ints excludes the maximum, so the bot retries every 2 or 3 seconds. A
        /// lock is only attempted when none is held, so an existing target is kept until
        /// FixedUpdate drops it.
        /// </summary>
        private void RobotAction2()
        {
            ActionTime = Random.Range(2, 4);
            if (!isLocked)
            {
                LockedFish = GameSingle<FishMananger>.Instance.FindFishInScreen();
                if (LockedFish != null)
                {
                    isLocked = true;
                    LockedFishId = LockedFish.OnlyFishId;
                    LockEffect.gameObject.SetActive(true);
                }
            }
        }

        /// <summary>
        /// Like RobotAction2 but with a 5-9 second interval and a different fish finder; it shows
        /// the lock line instead of the lock effect.
        /// </summary>
        private void RobotAction3()
        {
            ActionTime = Random.Range(5, 10);
            if (!isLocked)
            {
                LockedFish = GameSingle<FishMananger>.Instance.FindFish100InScreen();
                if (LockedFish != null)
                {
                    isLocked = true;
                    LockedFishId = LockedFish.OnlyFishId;
                    LockPoint.gameObject.SetActive(true);
                }
            }
        }

        /// <summary>
        /// Aims at a random angle from -60 to 59 degrees and switches to auto fire. LastDirVector2
        /// is refreshed from the new rotation so AutoShoot fires where the gun points, and the aim
        /// changes every 3 or 4 seconds.
        /// </summary>
        private void RobotAction4()
        {
            ActionTime = Random.Range(3, 5);
            float angle = Random.Range(-60, 60);
            Gun.transform.eulerAngles = new Vector3(0f, 0f, angle);
            LastDirVector2 = Gun.transform.localRotation * Vector3.up;
            isAuto = true;
        }

        /// <summary>
        /// Simulates a click at a random point with x in -500..499 and y in -150..149 every 0.25
        /// seconds, going through the normal click path so cost, slots and the fire request are
        /// handled as for a player.
        /// </summary>
        private void RobotAction5()
        {
            ActionTime = 0.25f;
            Vector2 clickPos = new Vector2(Random.Range(-500, 500), Random.Range(-150, 150));
            EventX clickEvent = new EventX("InputClick", clickPos, false);
            InputClick(clickEvent);
        }

        /// <summary>
        /// Resets the bot to idle: no lock, no auto fire, code 0, and a 0.5 second poll so the next
        /// control message takes effect quickly.
        /// </summary>
        private void RobotAction6()
        {
            isLocked = false;
            isAuto = false;
            LockedFish = null;
            RobotActionCode = 0;
            ActionTime = 0.5f;
            LockEffect.gameObject.SetActive(false);
            ClosePointLocked();
        }

        /// <summary>
        /// Handles a tap for the local player and the simulated taps of bot seats. It updates the
        /// aim direction and, unless auto fire or a lock is active, spends gold, reserves a slot
        /// and sends one unfocused fire request.
        /// </summary>
        private void InputClick(EventX obj)
        {
            // While locked, taps are ignored entirely, including the aim update, because
            // FixedUpdate and AutoShoot steer the gun.
            if (isLocked)
            {
                return;
            }
            if (ChangeGunType.gameObject.activeSelf)
            {
                ChangeGunType.gameObject.SetActive(false);
            }
            isShooting = true;
            Vector2 dir = (Vector2)obj.data - GunPosVector2;
            dir.Normalize();
            LastDirVector2 = dir;
            float angle = 360f - Mathf.Atan2(dir.x, dir.y) * Mathf.Rad2Deg;
            // In auto mode the tap only changes LastDirVector2; AutoShoot does the firing along
            // the new direction.
            if (isAuto)
            {
                return;
            }
            // All twenty slots in flight: the tap is dropped without spending gold.
            if (CheckBulltCount())
            {
                return;
            }
            // Bullet ids are Seat * 100 + slot index, e.g. seat 2 taking slot 5 gives 205;
            // RemoveMyBullets reverses this to free the slot.
            int bulletId = Seat * 100 + CheckBulltIndex();
            // The slot was already reserved by CheckBulltIndex above, so on insufficient gold it
            // is released again before giving up and dropping auto and lock modes.
            if (NowPlayerGold - GameSingle<FishGameManager>.Instance.BulletConst * GunTimes < 0L)
            {
                RemoveMyBullets(bulletId);
                isAuto = false;
                isLocked = false;
                ClosePointLocked();
                if (isLocal)
                {
                    GameSingle<FishGameManager>.Instance.simpleDispatch("PlayerNoMoney", null);
                }
                return;
            }
            NowPlayerGold -= GameSingle<FishGameManager>.Instance.BulletConst * GunTimes;
            GoldText.text = SetMyMoneyTimes(NowPlayerGold).ToString(GameSingle<FishGameManager>.Instance.KeepDecimalPlaces);
            // Only the local seat spawns its bullet immediately; a bot seat's bullet is expected
            // to come back through the server.
            if (isLocal)
            {
                Gun.transform.eulerAngles = new Vector3(0f, 0f, angle);
                Bullet bullet = new Bullet(PlayerID, GunPosVector2, dir, bulletId, (BulletTypeEnum)GunLevel, -1);
                GameSingle<BulletMananger>.Instance.CreateBullet<Bullet>(bullet);
            }
            else if (Seat > 2)
            {
                // For non-local seats 3 and 4 the sent angle is rotated by 180 degrees to match
                // the server's view of those seats.
                angle += 180f;
            }
            pbfirereq req = new pbfirereq();
            req.angle = (int)angle;
            req.times = GunTimes;
            req.focus = false;
            req.fish_id = 0;
            req.bullet_id = bulletId;
            req.robot_id = isRobot ? PlayerID : 0L;
            req.bullet_vip_id = GunLevel;
            AlwaySingle<NetWorkManager>.Instance.SendPacket(req, false);
        }

        /// <summary>
        /// Timer loop started for the local player and for bot seats. Every 0.15 seconds it fires
        /// one shot when auto or locked mode is on and a slot is free, and it turns both modes off
        /// when gold runs out.
        /// </summary>
        private IEnumerator AutoShoot()
        {
            while (true)
            {
                if ((isAuto || isLocked) && !CheckBulltCount())
                {
                    if (NowPlayerGold - GameSingle<FishGameManager>.Instance.BulletConst * GunTimes < 0L)
                    {
                        isAuto = false;
                        isLocked = false;
                        ClosePointLocked();
                        if (isLocal)
                        {
                            GameSingle<FishGameManager>.Instance.simpleDispatch("PlayerNoMoney", null);
                        }
                    }
                    else
                    {
                        isShooting = true;
                        NowPlayerGold = NowPlayerGold - GameSingle<FishGameManager>.Instance.BulletConst * GunTimes;
                        GoldText.text = SetMyMoneyTimes(NowPlayerGold).ToString(GameSingle<FishGameManager>.Instance.KeepDecimalPlaces);
                        int bulletId = Seat * 100 + CheckBulltIndex();
                        if (isLocked)
                        {
                            // Aims straight at the locked fish's point. FixedUpdate clears the
                            // lock when the fish goes away, so LockedFish is expected to be set
                            // whenever isLocked is true here.
                            Vector2 dir = LockedFish.PointVector3 - GunPosVector2;
                            dir.Normalize();
                            LastDirVector2 = dir;
                            float angle = 360f - Mathf.Atan2(dir.x, dir.y) * Mathf.Rad2Deg;
                            Gun.transform.eulerAngles = new Vector3(0f, 0f, angle);
                            pbfirereq req = new pbfirereq();
                            req.angle = (int)angle;
                            req.times = GunTimes;
                            req.focus = true;
                            req.fish_id = LockedFishId;
                            req.bullet_id = bulletId;
                            req.robot_id = isRobot ? PlayerID : 0L;
                            req.bullet_vip_id = GunLevel;
                            AlwaySingle<NetWorkManager>.Instance.SendPacket(req, false);
                            if (isLocal)
                            {
                                Bullet bullet = new Bullet(PlayerID, GunPosVector2, LastDirVector2, bulletId, (BulletTypeEnum)GunLevel, LockedFish.OnlyFishId);
                                GameSingle<BulletMananger>.Instance.CreateBullet<Bullet>(bullet);
                            }
                        }
                        else
                        {
                            // Unlocked auto fire reuses the last tap or bot direction, turning it
                            // into an angle with the same formula as FixedUpdate.
                            float angle = 360f - Mathf.Atan2(LastDirVector2.x, LastDirVector2.y) * Mathf.Rad2Deg;
                            pbfirereq req = new pbfirereq();
                            req.angle = (int)angle;
                            req.times = GunTimes;
                            req.focus = false;
                            req.fish_id = 0;
                            req.bullet_id = bulletId;
                            req.robot_id = isRobot ? PlayerID : 0L;
                            req.bullet_vip_id = GunLevel;
                            AlwaySingle<NetWorkManager>.Instance.SendPacket(req, false);
                            if (isLocal)
                            {
                                Gun.transform.eulerAngles = new Vector3(0f, 0f, angle);
                                Bullet bullet = new Bullet(PlayerID, GunPosVector2, LastDirVector2, bulletId, (BulletTypeEnum)GunLevel, -1);
                                GameSingle<BulletMananger>.Instance.CreateBullet<Bullet>(bullet);
                            }
                        }
                    }
                }
                yield return new WaitForSeconds(0.15f);
            }
        }

        /// <summary>
        /// Frees the slot behind a bullet id, e.g. 205 on seat 2 frees index 5. An id from another
        /// seat or outside 0..19 only logs an error instead of throwing.
        /// </summary>
        public void RemoveMyBullets(int bulletid)
        {
            int index = bulletid - Seat * 100;
            try
            {
                MyBulletIds[index] = 0;
            }
            catch (System.Exception)
            {
                Debug.LogError("玩家座位：" + Seat.ToString() + ",子弹ID：" + bulletid.ToString());
            }
        }

        /// <summary>
        /// Returns true when every slot is taken; an all-zero array returns false at the first
        /// slot.
        /// </summary>
        private bool CheckBulltCount()
        {
            foreach (int id in MyBulletIds)
            {
                if (id == 0)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Claims the first free slot and returns its index; -1 only when all are taken, which
        /// callers rule out with CheckBulltCount first.
        /// </summary>
        private int CheckBulltIndex()
        {
            for (int i = 0; i < MyBulletIds.Length; i++)
            {
                if (MyBulletIds[i] == 0)
                {
                    MyBulletIds[i] = 1;
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Depends on the popup's child order: 0 holds the name, 1/0 the VIP level, 2 the head icon
        /// with its frame at 2/0, and 3/0 the city.
        /// </summary>
        private void SetPlayerInfoUI(string name, int viplevel, int headid, int headmask, string city)
        {
            PlayerInfo.transform.GetChild(0).GetComponent<Text>().text = name;
            PlayerInfo.transform.GetChild(1).GetChild(0).GetComponent<Text>().text = viplevel.ToString();
            PlayerInfo.transform.GetChild(2).GetComponent<Image>().sprite = ResourceManager.LoadABSprite("Common/Lobby/Image/Person/icon_" + headid.ToString());
            PlayerInfo.transform.GetChild(2).GetChild(0).GetComponent<Image>().sprite = ResourceManager.LoadABSprite("Common/Lobby/Image/Person/frame_" + headmask.ToString());
            PlayerInfo.transform.GetChild(3).GetChild(0).GetComponent<Text>().text = city;
        }

        /// <summary>
        /// Shows a remote player's info card and hides it after 5 seconds; a tap while it is
        /// already open does not schedule another close.
        /// </summary>
        private void OpenPlayerInfo()
        {
            if (PlayerInfo.activeSelf)
            {
                return;
            }
            PlayerInfo.gameObject.SetActive(true);
            // Invoke looks the method up by name, so this string has to stay in step with the
            // method name below.
            Invoke("InokeClosePlayerInfo", 5f);
        }

        public void InokeClosePlayerInfo()
        {
            PlayerInfo.gameObject.SetActive(false);
        }

        /// <summary>
        /// Switches the displayed gun to the given level. For this client's own seat it also saves
        /// the choice in player prefs and in the shared player data, so the saved level is restored
        /// on the next PlayerDatas.
        /// </summary>
        private void SetLevel(int level)
        {
            GunLevel = level;
            if (PlayerID == GameSingle<FishGameManager>.Instance.MyPlayerId)
            {
                AlwaySingle<PlayerPrefsManager>.Instance.SetIntPrefs(PlayerID.ToString() + ":GunLevel", level);
                GameSingle<FishGameManager>.Instance.FindPlayerDataById(PlayerID).SelectGunType = level;
            }
            GunBg.sprite = ResourceManager.LoadABSprite("Common/Lobby/Image/GunType/paobg0" + (level + 1).ToString());
            ReduceBulletCost.GetComponent<Image>().sprite = ResourceManager.LoadABSprite("Game/Fishing/Image/bulletreduce0" + (level + 1).ToString());
            AddBulletCost.GetComponent<Image>().sprite = ResourceManager.LoadABSprite("Game/Fishing/Image/bulletadd0" + (level + 1).ToString());
            BulletCostText.transform.parent.GetComponent<Image>().sprite = ResourceManager.LoadABSprite("Game/Fishing/Image/bulletcost0" + (level + 1).ToString());
            BulletCostText.transform.GetChild(0).GetComponent<Image>().sprite = ResourceManager.LoadABSprite("Game/Fishing/Image/toll_gun_yuan_0" + (level + 1).ToString());
            // The gun slides down to y = -100 over 0.25 s, and only when that finishes is the
            // sprite swapped and slid back up to y = 30, so the swap happens off-screen.
            var downTween = DOTween.To(() => GunImage.transform.localPosition, y => GunImage.transform.localPosition = y, new Vector3(0f, -100f), 0.25f);
            string color = ChangeBulletCostTextColor(level);
            BulletCostText.text = color + SetMyMoneyTimes(GunTimes * BulletCost).ToString(GameSingle<FishGameManager>.Instance.KeepDecimalPlaces) + "</color>";
            downTween.onComplete = () =>
            {
                GunImage.sprite = ResourceManager.LoadABSprite("Common/Lobby/Image/GunType/pao0" + (level + 1).ToString());
                DOTween.To(() => GunImage.transform.localPosition, y => GunImage.transform.localPosition = y, new Vector3(0f, 30f), 0.25f);
                GunBg.SetNativeSize();
                GunImage.SetNativeSize();
                if (isLocal)
                {
                    AddOrReduceEffect(new Vector3(0f, 50f, 0f));
                }
            };
        }

        /// <summary>
        /// Maps a gun level to an opening rich-text colour tag; callers append the closing tag.
        /// Levels outside 0..6 fall back to the level 0 colour.
        /// </summary>
        private string ChangeBulletCostTextColor(int level)
        {
            switch (level)
            {
                case 0:
                    return "<color=#598C3DFF>";
                case 1:
                    return "<color=#C72E2CFF>";
                case 2:
                    return "<color=#7FB7DEFF>";
                case 3:
                    return "<color=#9205A8FF>";
                case 4:
                    return "<color=#E58212FF>";
                case 5:
                    return "<color=#EFD334FF>";
                case 6:
                    return "<color=#5CE3EFFF>";
                default:
                    return "<color=#598C3DFF>";
            }
        }

        /// <summary>
        /// Applied when the gun-change panel reports a choice; it also hides the change-gun button.
        /// </summary>
        private void SetLevelByEvent(EventX obj)
        {
            ChangeGunType.gameObject.SetActive(false);
            GunLevel = (int)obj.mData;
            SetLevel(GunLevel);
        }

        /// <summary>
        /// Cycles the multiplier upward and wraps 10 back to 1; the label shows BulletCost *
        /// GunTimes.
        /// </summary>
        private void AddCostBtnClick()
        {
            if (GunTimes == 10)
            {
                GunTimes = 1;
            }
            else
            {
                GunTimes++;
            }
            string color = ChangeBulletCostTextColor(GunLevel);
            BulletCostText.text = color + SetMyMoneyTimes(GunTimes * BulletCost).ToString(GameSingle<FishGameManager>.Instance.KeepDecimalPlaces) + "</color>";
            AlwaySingle<AudioManager>.Instance.PlayAloneSound("Game/Fishing/Audio/bulletscost");
            AddOrReduceEffect(Vector3.zero);
        }

        /// <summary>
        /// Cycles the multiplier downward and wraps 1 back to 10.
        /// </summary>
        private void ReducCostBtnClick()
        {
            if (GunTimes == 1)
            {
                GunTimes = 10;
            }
            else
            {
                GunTimes--;
            }
            string color = ChangeBulletCostTextColor(GunLevel);
            BulletCostText.text = color + SetMyMoneyTimes(GunTimes * BulletCost).ToString(GameSingle<FishGameManager>.Instance.KeepDecimalPlaces) + "</color>";
            AddOrReduceEffect(Vector3.zero);
        }

        /// <summary>
        /// Plays the cost sound and shows a pooled burst under the cost label, destroyed after half
        /// a second.
        /// </summary>
        private void AddOrReduceEffect(Vector3 pos)
        {
            AlwaySingle<AudioManager>.Instance.PlayAloneSound("Game/Fishing/Audio/bulletscost");
            Object.Destroy(GameSingle<GamePoolManager>.Instance.GetPool("Game/Fishing/Prefab/UI/BulletCostEffect", pos, BulletCostText.transform.parent), 0.5f);
        }

        /// <summary>
        /// Hides the lock line and resets its length only if it is showing, so calling it on an
        /// already closed line is harmless.
        /// </summary>
        public void ClosePointLocked()
        {
            if (LockPoint.gameObject.activeSelf)
            {
                LockPoint.gameObject.SetActive(false);
                LockPointSlider.value = 0f;
            }
        }

        public void OpenPointLocked()
        {
            if (!LockPoint.gameObject.activeSelf)
            {
                LockPoint.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Tapping the gun toggles the change-gun button; InputClick and SetLevelByEvent hide it
        /// again.
        /// </summary>
        private void OpenChangeGunBtn()
        {
            ChangeGunType.gameObject.SetActive(!ChangeGunType.gameObject.activeSelf);
        }

        private void ChangeGun()
        {
            AlwaySingle<NuiManager>.Instance.AddStaticPanel<ChangeGunPanel>(typeof(ChangeGunPanel), 0, 0, 100, null).transform.parent.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        }

        /// <summary>
        /// Polls every 0.15 seconds and plays one recoil when any shot set isShooting since the
        /// last check, so rapid shots inside one interval show a single recoil. The gun dips to y =
        /// 20 and returns to y = 30 after 0.05 s.
        /// </summary>
        private IEnumerator GunShootEffect()
        {
            while (true)
            {
                if (isShooting)
                {
                    FireEffect();
                    GunImage.transform.DOLocalMoveY(20f, 0.05f, false);
                    yield return new WaitForSeconds(0.05f);
                    isShooting = false;
                    GunImage.transform.DOLocalMoveY(30f, 0.05f, false);
                }
                yield return new WaitForSeconds(0.15f);
            }
        }

        /// <summary>
        /// The muzzle flash comes from a pool, so it is rewound before playing and returned to the
        /// pool when its animation completes.
        /// </summary>
        private void FireEffect()
        {
            GameObject GunFire = GameSingle<GamePoolManager>.Instance.GetPool("Game/Fishing/Prefab/Bullet/Fire", new Vector3(0f, 60f), GunImage.transform);
            GunFire.GetComponent<UGUISpriteAnimation>().Rewind();
            GunFire.GetComponent<UGUISpriteAnimation>().PlayCompleteAction = () =>
            {
                GameSingle<GamePoolManager>.Instance.IntoPool(GunFire);
            };
        }

        /// <summary>
        /// Shows the coin banner only for fish types 19 through 29, placed 135 units below the gun
        /// for seats 3 and 4 and 135 above it for the others.
        /// </summary>
        public void CreateGetGoldEffect(int gold, int typeid)
        {
            if (typeid < 19 || typeid > 29)
            {
                return;
            }
            FishConf conf = GameSingle<FishMananger>.Instance.BackFishConfByTyid(typeid);
            GameObject effect = Object.Instantiate<GameObject>(ResourceManager.LoadABGameObject("Game/Fishing/Prefab/Money/PlayerGetGoldEffect"));
            effect.transform.SetParent(GunParentTransform);
            effect.transform.localScale = Vector3.one;
            AlwaySingle<AudioManager>.Instance.PlayAloneSound("Game/Fishing/Audio/fishdeathcircle", effect);
            effect.transform.localPosition = Vector3.one;
            if (Seat > 2)
            {
                effect.transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, -135f);
            }
            else
            {
                effect.transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 135f);
            }
            effect.GetComponent<PlayerGetGoldEffect>().Init(SetMyMoneyTimes(gold), conf.name);
        }

        /// <summary>
        /// The big-fish celebration is only for type 30 fish caught by this client's own player. It
        /// is placed at the centre of the game root, not at the seat.
        /// </summary>
        private void CreateBigFishGetGoldEffect(int gold, int typeid, long playerid)
        {
            if (typeid != 30 || playerid != GameSingle<FishGameManager>.Instance.MyPlayerId)
            {
                return;
            }
            GameObject effect = Object.Instantiate<GameObject>(ResourceManager.LoadABGameObject("Game/Fishing/Prefab/Money/BigFishGetGoldEffect"));
            effect.transform.SetParent(GameSingle<FishingTool>.Instance.GetGameRoot.transform);
            effect.transform.localScale = Vector3.one;
            effect.transform.localPosition = Vector3.zero;
            effect.transform.GetComponentInChildren<UIEffect>().StartJumpToTarget(gold, GameSingle<FishGameManager>.Instance.KeepDecimalPlaces, 0.65f, effect);
            AlwaySingle<AudioManager>.Instance.PlayAloneSound("Game/Fishing/Audio/bigfishgetgold");
        }

        /// <summary>
        /// Shows the "you are here" arrow on the local seat. It bobs between y = 165 and 125 for 10
        /// half-second yoyo loops, about 5 seconds, then destroys itself; the null check stops a
        /// second arrow while one exists.
        /// </summary>
        private void FirstInGameUI()
        {
            if (LocalArrow != null)
            {
                return;
            }
            LocalArrow = Object.Instantiate<GameObject>(ResourceManager.LoadABGameObject("Game/Fishing/Prefab/UI/FirstInArrow"));
            LocalArrow.transform.SetParent(GunParentTransform);
            LocalArrow.transform.localScale = Vector3.one;
            LocalArrow.transform.localPosition = new Vector3(0f, 165f, 0f);
            Tweener arrowTween = LocalArrow.transform.DOLocalMoveY(125f, 0.5f, false);
            arrowTween.SetLoops(10, LoopType.Yoyo);
            arrowTween.onComplete = () =>
            {
                Object.Destroy(LocalArrow);
            };
        }

        /// <summary>
        /// Converts a raw gold amount to display units by dividing by 1000 and rounding to 3
        /// decimals, e.g. 12345 becomes 12.345.
        /// </summary>
        private double SetMyMoneyTimes(long money)
        {
            return System.Math.Round((double)(money / 1000f), 3);
        }
    }
}
