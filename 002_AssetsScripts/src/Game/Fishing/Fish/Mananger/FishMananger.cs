/*
 * Keeps the client's live fish in step with server messages for a fishing game. Init loads the
 * fish configuration table, registers a panel and subscribes to hit results, fish spawns and an
 * empty-sea message; OnReset unsubscribes the same three handlers. FishIdList maps a fish id to
 * its view and is the lookup behind hit handling, duplicate-spawn checks and the on-screen
 * searches. Hit results remove the shooter's bullet, destroy killed fish, start coin effects and
 * set the shooter's gold; spawn messages build fish along a route taken from FishRootManager.
 */
using Assets.Scripts.Core.foundation;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Game.Fishing.Fish.Data;
using Assets.Scripts.Game.Fishing.Fish.View;
using Assets.Scripts.Game.Fishing.Player;
using Assets.Scripts.Game.Fishing.Ui;
using Assets.Scripts.Game.GameTool;
using Assets.Scripts.Manager.Audio;
using Assets.Scripts.Manager.NetWork.Manager;
using Assets.Scripts.Module.EldatoHall.Mananger;
using Assets.Scripts.NetWork.Common;
using foundation;
using LitJson;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Assets.Scripts.Game.Fishing.Fish.Mananger
{
  public class FishMananger : GameSingle<FishMananger>
  {
    /// <summary>
    /// Maps fish id to its view; read by the lookups below, and emptied in this class only by
    /// CleanFishData.
    /// </summary>
    public Dictionary<int, FishView> FishIdList = new Dictionary<int, FishView>();
    /// <summary>
    /// Configuration rows parsed from JSON by InitFishTable during Init; null before that, so
    /// BackFishConfByTyid and FindFish100InScreen need Init to have run.
    /// </summary>
    public FishConf[] _FishConf;
    private GameObject _fishRoot;
    private GameObject _routeRoot;

    public GameObject FishRoot
    {
      // Created on first access under the game root with zero local position and unit scale, then
      // cached; Init reads it, so the root exists once the manager starts.
      get
      {
        if (_fishRoot != null)
          return this._fishRoot;
        this._fishRoot = new GameObject("FishRoot");
        this._fishRoot.AddComponent<RectTransform>();
        this._fishRoot.transform.SetParent(GameSingle<FishingTool>.Instance.GetGameRoot.transform);
        this._fishRoot.transform.localPosition = Vector3.zero;
        this._fishRoot.transform.localScale = Vector3.one;
        return this._fishRoot;
      }
    }

    public GameObject RouteRoot
    {
      // Same lazy creation as FishRoot, giving a separate parent under the game root.
      get
      {
        if (_routeRoot != null)
          return this._routeRoot;
        this._routeRoot = new GameObject("RouteRoot");
        this._routeRoot.AddComponent<RectTransform>();
        this._routeRoot.transform.SetParent(GameSingle<FishingTool>.Instance.GetGameRoot.transform);
        this._routeRoot.transform.localPosition = Vector3.zero;
        this._routeRoot.transform.localScale = Vector3.one;
        return this._routeRoot;
      }
    }

    private void InitFishTable()
    {
      TextAsset textAsset = ResourceManager.LoadABTextAsset("Game/Fishing/Config/FishConf");
      this._FishConf = JsonMapper.ToObject<FishConf[]>(textAsset.text);
    }

    /// <summary>
    /// The panel is registered here because BackFishNil adds it as a static panel.
    /// </summary>
    protected override void Init()
    {
      this.FishRoot.SetActive(true);
      AlwaySingle<NuiManager>.Instance.RegisterPanel<FishYuChaoPanel>(typeof (FishYuChaoPanel), "Game/Fishing/Prefab/UI/FishYuChaoPanel");
      AlwaySingle<EventManager>.Instance.AddVoEventListener<PBHitRes>(new System.Action<EventX>(this.BackPBHitRes), Priority.Default);
      AlwaySingle<EventManager>.Instance.AddVoEventListener<PBBornFish>(new System.Action<EventX>(this.BackPBFish), Priority.Default);
      AlwaySingle<EventManager>.Instance.AddVoEventListener<FishNil>(new System.Action<EventX>(this.BackFishNil), Priority.Default);
      this.InitFishTable();
    }

    protected override void OnReset()
    {
      // Removes the three listeners Init added, using delegates built from the same methods.
      AlwaySingle<EventManager>.Instance.RemoveVoEventListener<PBHitRes>(new System.Action<EventX>(this.BackPBHitRes));
      AlwaySingle<EventManager>.Instance.RemoveVoEventListener<PBBornFish>(new System.Action<EventX>(this.BackPBFish));
      AlwaySingle<EventManager>.Instance.RemoveVoEventListener<FishNil>(new System.Action<EventX>(this.BackFishNil));
    }

    public void SendPBHitReq(int fishId, int bulletId, int robitId = 0)
    {
      AlwaySingle<NetWorkManager>.Instance.SendPacket(new PBHitReq()
      {
        bullet_id = bulletId,
        fish_id = fishId,
        robot_id = robitId
      }, false);
    }

    /// <summary>
    /// Handles a hit result in a fixed order: drop the shooter's bullet, resolve the dead-fish
    /// list, pay gold, set the seat's gold, then destroy the hit fish only if hit is true.
    /// </summary>
    public void BackPBHitRes(EventX obj)
    {
      if (GameSingle<FishGameManager>.Instance.PlayerItem == null)
        return;
      PBHitRes mData = (PBHitRes) obj.mData;
      FishView fishToOnlyId = this.GetFishToOnlyId(mData.fish_id);
      PlayerType playerType = GameSingle<FishGameManager>.Instance.IsLocalPlayerOrRobotShoot(mData.player_id);
      // Only bullets from the local player or a robot are removed here; seat ids start at 1, hence
      // the minus one when indexing PlayerItem.
      if (playerType == PlayerType.LocalPlayer || playerType == PlayerType.Robot)
      {
        if (GameSingle<FishGameManager>.Instance.PlayerItem == null)
          return;
        GameSingle<FishGameManager>.Instance.PlayerItem[GameSingle<FishGameManager>.Instance.PlayerIdToSeatId(mData.player_id) - 1].RemoveMyBullets(mData.bullet_id);
      }
      // An unknown fish id stops here after the bullet was already removed, so no gold is shown
      // and the seat's gold is not updated.
      if (fishToOnlyId == null)
      {
        Debug.Log("返回击中鱼的包里的ID在客户端找不到这个鱼了，ID：" + mData.fish_id);
      }
      else
      {
        if (mData.dead_fish_list != null && mData.dead_fish_list.Length != 0)
        {
          // The light effect's points start at the hit fish and add each dead fish still found;
          // ids not found are skipped with no gold shown.
          List<Vector2> vector2List = new List<Vector2>()
          {
            fishToOnlyId.PointVector3
          };
          foreach (PBPairInt pbPairInt in mData.dead_fish_list)
          {
            FishView fish = GameSingle<FishMananger>.Instance.GetFishToOnlyId(pbPairInt.key);
            if (fish == null)
              continue;
            vector2List.Add(fish.PointVector3);
            fish.Fish.DestroySomeThing();
            this.PlayerGetGold(pbPairInt.value, mData.cur_gold, mData.player_id, fish, mData.times, true);
          }
          AlwaySingle<GameToolMananger>.Instance.CreateLightEffect(vector2List);
          // Type id 100 plays the same clip as type 9.
          this.PlayerSpecailFishAudioByTypeId(100);
        }
        if (mData.glod > 0)
          this.PlayerGetGold(mData.glod, mData.cur_gold, mData.player_id, fishToOnlyId, mData.times, false);
        // cur_gold from the server overwrites the seat's gold even when hit is false, in which
        // case the fish stays alive.
        GameSingle<FishGameManager>.Instance.PlayerItem[GameSingle<FishGameManager>.Instance.PlayerIdToSeatId(mData.player_id) - 1].NowPlayerGold = mData.cur_gold;
        if (!mData.hit)
          return;
        fishToOnlyId.Fish.DestroySomeThing();
        AlwaySingle<AudioManager>.Instance.PlayAloneSound("Game/Fishing/Audio/fishdead");
        this.PlayerSpecailFishAudioByTypeId(fishToOnlyId.Fish.FishType);
      }
    }

    /// <summary>
    /// Turns won gold into a coin count and passes it, with the fish position and the shooter's gun
    /// position, to the coin effect.
    /// </summary>
    private void PlayerGetGold(int gold, long cur_gold, long playerid, FishView fishview, int times, bool isFishKingDeath = false)
    {
      int playerSeatId = GameSingle<FishGameManager>.Instance.PlayerIdToSeatId(playerid);
      Vector2 gunPosVector2 = GameSingle<FishGameManager>.Instance.PlayerItem[playerSeatId - 1].GunPosVector2;
      Vector3 localPosition = fishview.transform.localPosition;
      // Example: gold 500, times 10, room bottomNote 5 gives 10; a quotient of 0 is raised to 1.
      int bottomNote = gold / times / AlwaySingle<EldatoHallManager>.Instance.LastSelectRoomType.bottomNote;
      int num1 = bottomNote == 0 ? 1 : bottomNote;
      int num2 = 0;
      // Types up to 10 keep the count, 11 to 30 divide it by 5 (10 gives 2, 3 gives 0), and types
      // above 30 leave it at 0.
      if (fishview.Fish.FishType <= 10)
      {
        int num3 = num1;
        num2 = num3;
      }
      else if (fishview.Fish.FishType <= 20 && fishview.Fish.FishType > 10)
      {
        int num3 = num1 / 5;
        num2 = num3;
      }
      else if (fishview.Fish.FishType <= 30 && fishview.Fish.FishType > 20)
      {
        int num3 = num1 / 5;
        num2 = num3;
      }
      AlwaySingle<GameToolMananger>.Instance.CreateUiMoneyList(gold, cur_gold, playerid, num2, localPosition, (Vector3) gunPosVector2, fishview, isFishKingDeath);
    }

    /// <summary>
    /// Builds one fish from a spawn message unless its id is already in FishIdList, in which case
    /// it only logs; new spawns start at time 0 on their route.
    /// </summary>
    private void BackPBFish(EventX obj)
    {
      PBBornFish mData = (PBBornFish) obj.mData;
      int fishId = mData.fish_id;
      if (this.CheckFishIdAready(fishId))
      {
        GameDebug.LogGame("服务器又搞事，生成同样的鱼,ID：" + fishId);
      }
      else
        new Fish.Data.Fish(mData.fish_id, mData.speed, mData.conf_id, (SpecialFishType) mData.fish_type, GameSingle<FishRootManager>.Instance.GetRootsByRoutId(mData.route_id), 0.0f);
    }

    /// <summary>
    /// Sends FishEscape to listeners, then shows the panel registered in Init.
    /// </summary>
    private void BackFishNil(EventX obj)
    {
      this.FishEscape();
      AlwaySingle<NuiManager>.Instance.AddStaticPanel<FishYuChaoPanel>(typeof (FishYuChaoPanel), 0, 0, 0, null);
    }

    /// <summary>
    /// Uses the same string as FishEvent.FishEscape, with no data.
    /// </summary>
    public void FishEscape() => this.simpleDispatch("FishEscape", null);

    /// <summary>
    /// Linear scan for the key; returns null when the id is absent.
    /// </summary>
    public FishView GetFishToOnlyId(int onlyId) => this.FishIdList.Where<KeyValuePair<int, FishView>>(item => onlyId == item.Key).Select<KeyValuePair<int, FishView>, FishView>(item => item.Value).FirstOrDefault<FishView>();

    public bool CheckFishIdAready(int fishid) => FishIdList.Any<KeyValuePair<int, FishView>>(item => fishid == item.Key);

    /// <summary>
    /// Returns the first row with that type id, or null, scanning the whole table on each call.
    /// </summary>
    public FishConf BackFishConfByTyid(int typeid)
    {
      foreach (FishConf fishConf in this._FishConf)
      {
        if (fishConf.type_id == typeid)
          return fishConf;
      }
      return null;
    }

    /// <summary>
    /// Replaces the current fish with the server's list; a null list changes nothing, and
    /// exist_time is divided by 1000, so 2500 is passed as 2.5 where new spawns pass 0.
    /// </summary>
    public void BackFishInit(PBFish[] fishs)
    {
      if (fishs == null)
        return;
      // Views are copied out first so any change DestroyThing makes to FishIdList cannot break an
      // enumeration in progress.
      List<FishView> fishViewList = new List<FishView>();
      if (this.FishIdList.Count > 0)
      {
        foreach (KeyValuePair<int, FishView> fishId in this.FishIdList)
          fishViewList.Add(fishId.Value);
      }
      foreach (FishView fishView in fishViewList)
        fishView.Fish.DestroyThing();
      for (int index = 0; index < fishs.Length; ++index)
        new Fish.Data.Fish(fishs[index].fish_id, fishs[index].speed, fishs[index].conf_id, (SpecialFishType) fishs[index].fish_type, GameSingle<FishRootManager>.Instance.GetRootsByRoutId(fishs[index].route_id), fishs[index].exist_time / 1000f);
    }

    /// <summary>
    /// Destroys every fish and then clears FishIdList, so no entry survives even if DestroyThing
    /// leaves it there.
    /// </summary>
    public void CleanFishData()
    {
      List<FishView> fishViewList = new List<FishView>();
      foreach (KeyValuePair<int, FishView> fishId in this.FishIdList)
        fishViewList.Add(fishId.Value);
      foreach (FishView fishView in fishViewList)
        fishView.Fish.DestroyThing();
      this.FishIdList.Clear();
    }

    /// <summary>
    /// Returns the first fish, in dictionary order, whose IsBeyond is false, or null.
    /// </summary>
    public FishView FindFishInScreen()
    {
      foreach (KeyValuePair<int, FishView> fishId in this.FishIdList)
      {
        if (!fishId.Value.IsBeyond)
          return fishId.Value;
      }
      return null;
    }

    /// <summary>
    /// Same search, also requiring the fish's configured times to be at least 100.
    /// </summary>
    public FishView FindFish100InScreen()
    {
      foreach (KeyValuePair<int, FishView> fishId in this.FishIdList)
      {
        if (!fishId.Value.IsBeyond && this.BackFishConfByTyid(fishId.Value.FishType).times >= 100)
          return fishId.Value;
      }
      return null;
    }

    /// <summary>
    /// Plays a death sound for the listed type ids; any other id plays nothing.
    /// </summary>
    public void PlayerSpecailFishAudioByTypeId(int typeid)
    {
      switch (typeid)
      {
        case 7:
          AlwaySingle<AudioManager>.Instance.PlayAloneSound("Game/Fishing/Audio/fishdeathaudio5");
          break;
        case 9:
        case 100:
          AlwaySingle<AudioManager>.Instance.PlayAloneSound("Game/Fishing/Audio/fishdeathaudio1");
          break;
        case 10:
          AlwaySingle<AudioManager>.Instance.PlayAloneSound("Game/Fishing/Audio/fishdeathaudio10");
          break;
        case 11:
          AlwaySingle<AudioManager>.Instance.PlayAloneSound("Game/Fishing/Audio/fishdeathaudio6");
          break;
        case 12:
          AlwaySingle<AudioManager>.Instance.PlayAloneSound("Game/Fishing/Audio/fishdeathaudio12");
          break;
        case 13:
          AlwaySingle<AudioManager>.Instance.PlayAloneSound("Game/Fishing/Audio/fishdeathaudio2");
          break;
        case 17:
          AlwaySingle<AudioManager>.Instance.PlayAloneSound("Game/Fishing/Audio/fishdeathaudio4");
          break;
        case 18:
          AlwaySingle<AudioManager>.Instance.PlayAloneSound("Game/Fishing/Audio/fishdeathaudio11");
          break;
        case 19:
          AlwaySingle<AudioManager>.Instance.PlayAloneSound("Game/Fishing/Audio/fishdeathaudio7");
          break;
      }
    }
  }
}
