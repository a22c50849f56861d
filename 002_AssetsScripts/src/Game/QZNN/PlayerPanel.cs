/*
 * Holds the per-seat PlayerItem views and updates them on game events. UpdateUser and PlayerLeave
 * receive server seat numbers and convert them to local indexes through
 * GameUIManager.ChairNOToNewCoordinate, relative to myStation. UserReady and SetZhuang, by
 * contrast, use their indexes directly. GameStart resets every seat through GameInit. SetZhuang
 * starts one QiangAnim coroutine per entry.
 */
using System.Collections.Generic;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Game.NNCommon;
using Assets.Scripts.NetWork.SDModel;
using UnityEngine;

namespace Assets.Scripts.Game.QZNN
{
public class PlayerPanel : NBasePanel
{ 
    public PlayerItem[] player; 
    protected override void OnInit()
    {
	    BaseNMaskCollider.IsCollider = false;
	    BaseNMaskCollider.IsColor = false;
    }

    protected override void OnRemove()
    {
	    
    }

    protected override void OnStart()
    {
	    
    }

    public void GameStart()
    {
        GameInit();
    }

    public void GameInit()
    {
        // The loop is fixed at five seats, so the player array needs at least five entries.
        for (var i = 0; i < 5; i++)
        {
            player[i].GetComponent<PlayerItem>().SetZhuang(false);
            player[i].GetComponent<PlayerItem>().SetUserState(111);
            player[i].GetComponent<PlayerItem>().winScore.gameObject.SetActive(false);
            player[i].GetComponent<PlayerItem>().SetPlayerMultiple(0,false);
            player[i].GetComponent<PlayerItem>().winParticle.SetActive(false);
            player[i].GetComponent<PlayerItem>().SetWatchState(false);
        }
    }
    
    public void UpdateUser(PlayerBase[] info,bool isInit)
    {
        if (isInit)
        {
            // On an init call every seat is hidden first, so seats with no entry in info stay
            // hidden afterwards.
            for (var i = 0; i < player.Length; i++)
            {
                player[i].gameObject.SetActive(false);
            }
        }

        for (var i = 0; i < info.Length; i++)
        {
            // Converts the server station into this client's seat index, relative to this client's
            // own station.
            var index = GameSingle<GameUIManager>.Instance.ChairNOToNewCoordinate(info[i].station, GameSingle<GameUIManager>.Instance.myStation);
            player[index].gameObject.SetActive(true);
            player[index].SetUserState(12);
            player[index].UpdateData(info[i]);
        }
    }

    public void PlayerLeave(int pos,int state)
    {
        var index = GameSingle<GameUIManager>.Instance.ChairNOToNewCoordinate(pos, GameSingle<GameUIManager>.Instance.myStation);
        // Any state other than 1 leaves the seat visible.
        if (state == 1) //准备状态离开
        {
            player[index].gameObject.SetActive(false);
        }
    }

    public void UserReady(int index)
    {
        player[index].gameObject.SetActive(true);
        player[index].SetUserState(1);
    }

    public void SetZhuang(Dictionary<int,int> qiangPlayers,int zhuangStation,int multiple)
    {
        // sameNum counts entries equal to multiple. For {0:2, 1:2, 3:1} with multiple 2, sameNum
        // is 2.
        var sameNum = 0;

        foreach (var val in qiangPlayers.Values)
        {
            if(val == multiple)
                sameNum++;    
        }

        var num = 0;
        // num increases only after a matching entry, following the dictionary's enumeration order.
        // In the example, positions 0 and 1 get num 0 and 1, and position 3 gets 2. Keys index
        // player directly.
        foreach (var position in qiangPlayers.Keys)
        {
            StartCoroutine(player[position].QiangAnim(position == zhuangStation, qiangPlayers[position] == multiple, sameNum, num));
            if(qiangPlayers[position]==multiple)
                num++;
        }
    }
}
}
