/*
 * Shows a round's two result cards using the CardItem prefab. Two cards are created under
 * LicensingPos at start, slid to LongPos and HuPos on "RefreshStartTexiao", and filled from a
 * PBDragonResult on "RefreshHistroyScrollData", with card.key going to the first card and
 * card.value to the second. Each card then announces its masked value after a delay, and
 * ShowCardManger is given 3 seconds as the completion time. Unlike LHDShowCardPanel, it moves
 * cards by local positions and never reads the reconnect flag, always passing isPlayAnim as true.
 */
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Game.Card;
using Assets.Scripts.Game.LongHuDou.Manger;
using Assets.Scripts.Manager.Audio;
using Assets.Scripts.NetWork.LHDAndHH.LHD;
using DG.Tweening;
using foundation;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Game.LongHuDou.UI.ShowCard
{
  public class ShowCardPanel : NBasePanel
  {
    public GameObject LongPos;
    public GameObject HuPos;
    public GameObject LicensingPos;
    
    
    /// <summary>
    /// Card prefab path used for both cards.
    /// </summary>
    private string CardPath = "CommonCard/Card";
    private CardItem LongCardItem;
    private CardItem HuCardItem;
    private PBDragonResult m_PBDragonResult;
    

    /// <summary>
    /// The cards are created before the two handlers are registered on the LHDManger singleton.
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
    /// obj.mData must be a PBDragonResult, or the cast throws; a card left null by InstancePrefabs
    /// is skipped.
    /// </summary>
    public  void OnRefreshHistroyScrollData(EventX obj)
    {
      m_PBDragonResult = (PBDragonResult)obj.mData;
      if (LongCardItem != null)
      {
        // Rotation is reset and the back turned on before RefreshData, so each result starts from
        // the same pose with the back showing, whatever the previous round left.
        LongCardItem.transform.localRotation = Quaternion.Euler(Vector3.zero);
        LongCardItem.back.gameObject.SetActive(true);
        // num and player differ between the two cards: 0 and 1 here, 4 and 2 for the second.
        LongCardItem.RefreshData(new CardItemData
        {
          value = m_PBDragonResult.card.key,
          num = 0,
          player = 1,
          isLiang = true,
          isPlayAnim = true,
          size = Vector3.one
        });
        
        
        // Keeps the low 8 bits: a key of 0x0C gives 12, which plays lhb_p_12 after 1.2 seconds,
        // one second before the second card's sound.
        var lValue = m_PBDragonResult.card.key & 0xff;
        
        
        
        StartCoroutine(PlayAudioCardValue(lValue, 1.2f));
      }
      if (HuCardItem != null)
      {
        HuCardItem.transform.localRotation = Quaternion.Euler(Vector3.zero);
        HuCardItem.back.gameObject.SetActive(true);
        HuCardItem.RefreshData(new CardItemData
        {
          value = m_PBDragonResult.card.value,
          num = 4,
          player = 2,
          isLiang = true,
          isPlayAnim = true,
          size = Vector3.one
        });
        // Same masking for card.value; its sound plays at 2.2 seconds.
        var lValue = m_PBDragonResult.card.value & 0xff;
        StartCoroutine(PlayAudioCardValue(lValue, 2.2f));
      }

      // Completion is reported whenever the second card exists, with 3 seconds passed, which is
      // later than both sound delays.
      if (HuCardItem != null)
      {
        GameSingle<ShowCardManger>.Instance.AnimationPlayCompleted(3f);
      }
      
      
      
      
    }
    
    /// <summary>
    /// The null checks make repeat calls reuse the existing cards. Each copy is parented to
    /// LicensingPos and set up by NuiTool.InitPrefabs before its CardItem component is taken.
    /// </summary>
    public void InstancePrefabs()
    {
      if (LongCardItem == null)
      {
        var o = NuiTool.InstanceNormalPrefabs(CardPath,LicensingPos.transform);
        NuiTool.InitPrefabs(o);
        LongCardItem = o.GetComponent<CardItem>();
      }

      if (HuCardItem == null)
      {
        var o = NuiTool.InstanceNormalPrefabs(CardPath, LicensingPos.transform);
        NuiTool.InitPrefabs(o);
        HuCardItem = o.GetComponent<CardItem>();
      }
    }
    
    
    
    

    /// <summary>
    /// Shows each card's back and moves it from LicensingPos to its end anchor using the anchors'
    /// localPosition values rather than world positions.
    /// </summary>
    public void OnRefreshStartTexiao(EventX x)
    {
      if (LongCardItem != null)
      {
        LongCardItem.back.gameObject.SetActive(true);
        LongCardItem.Move(LicensingPos.transform.localPosition, LongPos.transform.localPosition,1);
      }
     

      if (HuCardItem != null)
      {
        HuCardItem.back.gameObject.SetActive(true);
        HuCardItem.Move(LicensingPos.transform.localPosition, HuPos.transform.localPosition,1);
      }
    }


    /// <summary>
    /// Waits time seconds, then plays LHDManger's AudioPath joined with the LHDAudioType entry for
    /// values 1 to 13; other values play nothing. As a coroutine, it ends early if this object is
    /// disabled or destroyed during the wait.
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
