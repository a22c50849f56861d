/*
 * Shows a round's two result cards. At start it creates two LHDCard instances under LicensingPos,
 * then listens on the LHDManger singleton for two events. "RefreshStartTexiao" shows each card's
 * background and slides it from LicensingPos to LongPos or HuPos. "RefreshHistroyScrollData"
 * carries a PBDragonResult whose card.key goes to the first card and card.value to the second;
 * after that, each card's value is announced by a delayed sound. Both handlers skip any card that
 * InstancePrefabs did not create.
 */
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Game.LongHuDou.Common;
using Assets.Scripts.Game.LongHuDou.Manger;
using Assets.Scripts.Manager.Audio;
using Assets.Scripts.NetWork.LHDAndHH.LHD;
using DG.Tweening;
using foundation;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Game.LongHuDou.UI.ShowCard
{
  public class LHDShowCardPanel : NBasePanel
  {
    /// <summary>
    /// Scene anchors: the first card ends at LongPos and the second at HuPos, while both are
    /// created under LicensingPos and start their slide from there.
    /// </summary>
    public GameObject LongPos;
    public GameObject HuPos;
    public GameObject LicensingPos;
    
    /// <summary>
    /// Resource path used for both cards, so both are copies of the same prefab.
    /// </summary>
    private string CardPath = "Common/Chip/Prefab/LHDCard";
    private LHDCard LongCardItem;
    private LHDCard HuCardItem;
    /// <summary>
    /// Last result received; both cards read from this one message.
    /// </summary>
    private PBDragonResult m_PBDragonResult;
    

    /// <summary>
    /// The cards are created first, then both handlers are registered on the LHDManger singleton.
    /// </summary>
    protected override void OnStart()
    {
      InstancePrefabs();
      GameSingle<LHDManger>.Instance.addEventListener("RefreshStartTexiao", OnRefreshStartTexiao);
      GameSingle<LHDManger>.Instance.addEventListener("RefreshHistroyScrollData", OnRefreshHistroyScrollData);
    }

    protected override void OnInit()
    {
      
    }

    protected override void OnRemove()
    {
     
    }

    /// <summary>
    /// The null checks make repeat calls reuse the existing cards. Each copy is parented to
    /// LicensingPos and set up by NuiTool.InitPrefabs before its LHDCard component is taken.
    /// </summary>
    public void InstancePrefabs()
    {
      if (LongCardItem == null)
      {
        var o = NuiTool.InstanceNormalPrefabs(CardPath,LicensingPos.transform);
        NuiTool.InitPrefabs(o);
        LongCardItem = o.GetComponent<LHDCard>();
      }

      if (HuCardItem == null)
      {
        var o = NuiTool.InstanceNormalPrefabs(CardPath, LicensingPos.transform);
        NuiTool.InitPrefabs(o);
        HuCardItem = o.GetComponent<LHDCard>();
      }
    }
    
    /// <summary>
    /// obj.mData must be a PBDragonResult, or the cast throws.
    /// </summary>
    public  void OnRefreshHistroyScrollData(EventX obj)
    {
      print("IsReconnect :  "+GameSingle<LHDManger>.Instance.IsReconnect.ToString());
      m_PBDragonResult = (PBDragonResult)obj.mData;
      if (LongCardItem != null)
      {
        // Snaps the card to its end position, so it lands there even if the slide from
        // OnRefreshStartTexiao did not run or finish.
        LongCardItem.transform.position = LongPos.transform.position;
        // On reconnect the card is reset and shown directly. Otherwise SetFlipping animates it,
        // with 0.5 passed here and 2 for the second card.
        if (GameSingle<LHDManger>.Instance.IsReconnect)
        {
          LongCardItem.SetRotationZero();
          LongCardItem.SetValue(m_PBDragonResult.card.key);
        }
        else
        {
          LongCardItem.SetFlipping(m_PBDragonResult.card.key, 0.5f, true);
        }

        // A mask of the low 8 bits: a key of 0x0D or 0x1A0D both give 13, which plays lhb_p_13
        // after 1.2 seconds, one second before the second card's sound.
        var position = new byte();
        position = 0xff;
        //获取低位两位值
        var lValue = m_PBDragonResult.card.key & position;
        StartCoroutine(PlayAudioCardValue(lValue, 1.2f));
      }
      if (HuCardItem != null)
      {
        HuCardItem.transform.position = HuPos.transform.position;
        if (GameSingle<LHDManger>.Instance.IsReconnect)
        {
          HuCardItem.SetRotationZero();
          HuCardItem.SetValue(m_PBDragonResult.card.value);
        }
        else
        {
          HuCardItem.SetFlipping(m_PBDragonResult.card.value, 2f, true);
        }

        // Same masking for card.value; its sound plays at 2.2 seconds.
        byte position = new byte();
        position = 0xff;
        //获取低位两位值
        var lValue = m_PBDragonResult.card.value & position;
        StartCoroutine(PlayAudioCardValue(lValue, 2.2f));
      }

      // Completion is reported only when both cards exist, with 3 seconds passed, which is later
      // than both sound delays.
      if (LongCardItem != null && HuCardItem!=null)
      {
        GameSingle<ShowCardManger>.Instance.AnimationPlayCompleted(3f);
      }
         
    }
    
    
    

    /// <summary>
    /// Uses world positions for both the start and end of each move, with 1 as the last argument.
    /// </summary>
    public void OnRefreshStartTexiao(EventX x)
    {
      if (LongCardItem != null)
      {
        LongCardItem.ShowBackGround();
        LongCardItem.Move(LicensingPos.transform.position, LongPos.transform.position,1);
      }
     

      if (HuCardItem != null)
      {
        HuCardItem.ShowBackGround();
        HuCardItem.Move(LicensingPos.transform.position, HuPos.transform.position,1);
      }
    }


    /// <summary>
    /// Waits time seconds, then plays LHDManger's AudioPath joined with the LHDAudioType entry for
    /// values 1 to 13; any other value, 0 included, plays nothing. Because it runs as a coroutine,
    /// it ends early if this object is disabled or destroyed during the wait.
    /// </summary>
    private IEnumerator PlayAudioCardValue(int value,float time)
    {
      yield return new WaitForSeconds(time);
      switch (value)
      {
     case 1 :
       AlwaySingle<AudioManager>.Instance.PlayAloneSound(GameSingle<LHDManger>.Instance.AudioPath +LHDAudioType.lhb_p_1);
        break;
      case 2 : 
        AlwaySingle<AudioManager>.Instance.PlayAloneSound(GameSingle<LHDManger>.Instance.AudioPath +LHDAudioType.lhb_p_2);
        break;
      case 3 : 
        AlwaySingle<AudioManager>.Instance.PlayAloneSound(GameSingle<LHDManger>.Instance.AudioPath +LHDAudioType.lhb_p_3);
        break;
      case 4 : 
        AlwaySingle<AudioManager>.Instance.PlayAloneSound(GameSingle<LHDManger>.Instance.AudioPath +LHDAudioType.lhb_p_4);
        break;
      case 5 : 
        AlwaySingle<AudioManager>.Instance.PlayAloneSound(GameSingle<LHDManger>.Instance.AudioPath +LHDAudioType.lhb_p_5);
        break;
      case 6 : 
        AlwaySingle<AudioManager>.Instance.PlayAloneSound(GameSingle<LHDManger>.Instance.AudioPath +LHDAudioType.lhb_p_6);
        break;
      case 7 : 
        AlwaySingle<AudioManager>.Instance.PlayAloneSound(GameSingle<LHDManger>.Instance.AudioPath +LHDAudioType.lhb_p_7);
        break;
      case 8 : 
        AlwaySingle<AudioManager>.Instance.PlayAloneSound(GameSingle<LHDManger>.Instance.AudioPath +LHDAudioType.lhb_p_8);
        break;
      case 9 : 
        AlwaySingle<AudioManager>.Instance.PlayAloneSound(GameSingle<LHDManger>.Instance.AudioPath +LHDAudioType.lhb_p_9);
        break;
      case 10 : 
        AlwaySingle<AudioManager>.Instance.PlayAloneSound(GameSingle<LHDManger>.Instance.AudioPath +LHDAudioType.lhb_p_10);
        break;
      case 11 : 
        AlwaySingle<AudioManager>.Instance.PlayAloneSound(GameSingle<LHDManger>.Instance.AudioPath +LHDAudioType.lhb_p_11);
        break;
      case 12 : 
        AlwaySingle<AudioManager>.Instance.PlayAloneSound(GameSingle<LHDManger>.Instance.AudioPath +LHDAudioType.lhb_p_12);
        break;
      case 13 : 
        AlwaySingle<AudioManager>.Instance.PlayAloneSound(GameSingle<LHDManger>.Instance.AudioPath +LHDAudioType.lhb_p_13);
        break;
      }
     
    }
  }
}
