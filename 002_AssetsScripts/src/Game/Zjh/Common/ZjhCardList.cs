/*
 * Manages a row of cards laid out by a HorizontalLayoutGroup on the same object, kept in
 * MyListCard in display order. Cards are built from a scene-specific prefab and given values
 * through SetCardTypeToCloseCard. The deal animation turns the layout off and moves each card
 * along the TweenList points. It then turns the layout back on and tweens spacing from 0 to
 * LayoutGroupSpcing. Awake destroys existing children and zeroes spacing, so new cards sit packed
 * until SetAddCardList or the deal widens them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Game.Zjh.Mananger;
using Assets.Scripts.Manager.Audio;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Assets.Scripts.Game.Zjh.Common
{
  public class ZjhCardList : MonoBehaviour
  {
    /// <summary>
    /// 我的牌数据集合
    /// </summary>
    public List<ZjhCard> MyListCard = new List<ZjhCard>();

    /// <summary>
    /// 出牌动画路径
    /// </summary>
    public List<GameObject> TweenList;

    /// <summary>
    /// 布局之间间距最大值
    /// </summary>
    public float LayoutGroupSpcing = 110f;

    /// <summary>
    /// 我的布局管理器
    /// </summary>
    protected HorizontalLayoutGroup MyLayoutGroup;

    private void Awake()
    {
      InitCardList();
    }

    /// <summary>
    /// Values go to existing cards by index. If there are fewer values, the loop stops and logs,
    /// and extra values are ignored. For example, with 3 cards and 2 values, the first two get
    /// values and the state still applies to all three.
    /// </summary>
    public void ChangeCardValueToAnimation(List<int> cardValue, ZjhCardStateEnum state)
    {
      for (int index = 0; index < this.MyListCard.Count; ++index)
      {
        if (cardValue.Count <= index)
        {
          GameDebug.LogRed("手牌数据小于初始数据");
          break;
        }

        this.MyListCard[index].SetCardTypeToCloseCard(cardValue[index]);
      }

      this.SetCardState(state);
    }

    /// <summary>
    /// 设置添加多张牌
    /// </summary>
    /// <param name="cardTextInts"></param>
    public void SetAddCardList(List<int> cardTextInts)
    {
      foreach (int cardTextInt in cardTextInts)
        this.SetAddCard(cardTextInt);
      // Jumps straight to the maximum spacing, without the animated widening used after a deal.
      this.MyLayoutGroup.spacing = this.LayoutGroupSpcing;
    }

    /// <summary>
    /// 设置添加单张牌
    /// </summary>
    /// <param name="cardText"></param>
    public void SetAddCard(int cardText)
    {
      ZjhCard zjhCard = this.LoadCardPrefabs();
      this.ListAddZjhCard(zjhCard);
      zjhCard.SetCardTypeToCloseCard(cardText);
    }

    /// <summary>
    /// 设置服务器更改的牌值
    /// </summary>
    /// <param name="cards"></param>
    public void SetCardValue(List<int> cards)
    {
      // Counts must match exactly; on a mismatch no card changes.
      if (cards.Count != this.MyListCard.Count)
      {
        GameDebug.LogError("更改牌值错误");
      }
      else
      {
        for (int index = 0; index < this.MyListCard.Count; ++index)
          this.MyListCard[index].SetCardTypeToCloseCard(cards[index]);
      }
    }

    /// <summary>
    /// 设置牌的状态
    /// </summary>
    /// <param name="state"></param>
    public void SetCardState(ZjhCardStateEnum state)
    {
      // CloseToOpen is staggered through a coroutine; other enum values do nothing.
      switch (state)
      {
        case ZjhCardStateEnum.Open:
          this.ForeachCardDelegate(card => card.SetCardState(ZjhCardStateEnum.Open));
          break;
        case ZjhCardStateEnum.Close:
          this.ForeachCardDelegate(card => card.SetCardState(ZjhCardStateEnum.Close));
          break;
        case ZjhCardStateEnum.CloseToOpen:
          this.StartCoroutine(this.AnimationCloseToOpen());
          break;
      }
    }

    /// <summary>
    /// 清除牌桌上所有牌
    /// </summary>
    public void SetClearAllCard()
    {
      // Walks children from the last index down and destroys each one. The list is cleared
      // separately.
      for (int childCount = this.transform.childCount; childCount > 0; --childCount)
        UnityEngine.Object.Destroy(this.transform.GetChild(childCount - 1).gameObject);
      this.MyListCard.Clear();
    }

    /// <summary>
    /// 清除管理器中的牌
    /// </summary>
    public void ClearCaeds()
    {
      // Only cards held in the list are destroyed. Entries that are already destroyed compare as
      // null and are skipped.
      if (this.MyListCard.Count == 0)
        return;
      foreach (ZjhCard zjhCard in this.MyListCard)
      {
        if (zjhCard != null)
          UnityEngine.Object.Destroy(zjhCard.gameObject);
      }

      this.MyListCard.Clear();
    }

    /// <summary>
    /// 执行一遍动画路径
    /// </summary>
    public void SetTweenList()
    {
      this.StartCoroutine(this.AnimationListCard());
    }

    /// <summary>
    /// 加载牌的预制体
    /// </summary>
    /// <returns></returns>
    protected ZjhCard LoadCardPrefabs()
    {
      GameObject original = null;
      // Only the Zjh and DZPK scene names choose a prefab path.
      if (SceneManager.GetActiveScene().name == "Zjh")
        original = ResourceManager.LoadABGameObject("Game/ZJH/Prefabs/Card");
      if (SceneManager.GetActiveScene().name == "DZPK")
        original = ResourceManager.LoadABGameObject("Game/DZPK/Prefabs/Card");
      GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(original);
      ZjhCard component = gameObject.GetComponent<ZjhCard>();
      // Parenting under this object lets the layout group position the new card.
      gameObject.transform.SetParent(this.gameObject.transform);
      NuiTool.InitPrefabs(gameObject);
      this.MyLayoutGroup.SetLayoutHorizontal();
      return component;
    }

    /// <summary>
    /// 添加张牌到管理器中
    /// </summary>
    /// <param name="card"></param>
    protected void ListAddZjhCard(ZjhCard card)
    {
      this.MyListCard.Add(card);
    }

    /// <summary>
    /// 逐张翻开牌
    /// </summary>
    /// <returns></returns>
    protected IEnumerator AnimationCloseToOpen()
    {
      // Each card waits 0.1 s before flipping, so with 5 cards the last flips at 0.5 s.
      foreach (ZjhCard card in this.MyListCard)
      {
        yield return new WaitForSeconds(0.1f);
        card.SetCardState(ZjhCardStateEnum.CloseToOpen);
      }
    }

    /// <summary>
    /// 发牌动画
    /// </summary>
    /// <returns></returns>
    protected IEnumerator AnimationListCard()
    {
      // An empty or missing path throws inside the coroutine, before any card moves.
      if (this.TweenList == null || this.TweenList.Count <= 0)
        throw new Exception("没有设置动画路径");
      // The layout is off while cards move so it does not override their positions.
      this.MyLayoutGroup.enabled = false;
      this.MyLayoutGroup.spacing = 0.0f;
      foreach (ZjhCard card in this.MyListCard)
        card.transform.position = this.TweenList[0].transform.position;
      // Extra wait after the last card starts: 0.1 s per path point after the first, so 4 points
      // give 0.3 s.
      float waitTime = (this.TweenList.Count - 1) * 0.1f;
      // Cards start 0.1 s apart, and a deal sound plays for each card in the active scene.
      for (int index = 0; index < this.MyListCard.Count; ++index)
      {
        this.MyListCard[index].SetMoveTargetList(this.TweenList, this.transform.position, 0.1f);
        yield return new WaitForSeconds(0.1f);
        if (SceneManager.GetActiveScene().name == "Zjh")
          GameSingle<ZjhAudioMananger>.Instance.ZjhAudio(true, ZjhAudioEnum.FaPai);
        if (SceneManager.GetActiveScene().name == "DZPK")
          AlwaySingle<AudioManager>.Instance.PlaySound(ResourceManager.LoadABAudioClip("Game/DZPK/Audio/fapaia"));
      }

      yield return new WaitForSeconds(waitTime);
      this.MyLayoutGroup.enabled = true;
      float nowSpacing = 0.0f;
      // The spacing tween lasts 0.15 s, so the row spreads out instead of snapping.
      DOTween.To(() => nowSpacing, x => nowSpacing = x, this.LayoutGroupSpcing, 0.15f).onUpdate = () => this.MyLayoutGroup.spacing = nowSpacing;
    }

    /// <summary>
    /// 初始化牌桌
    /// </summary>
    private void InitCardList()
    {
      // Requires a HorizontalLayoutGroup on the same object; the other methods use it without null
      // checks.
      this.MyLayoutGroup = this.GetComponent<HorizontalLayoutGroup>();
      if (this.TweenList != null)
      {
        // Path points are hidden; only their positions are used.
        foreach (GameObject tween in this.TweenList)
          tween.SetActive(false);
      }

      this.SetClearAllCard();
      this.MyLayoutGroup.spacing = 0.0f;
    }

    /// <summary>
    /// 遍历管理器
    /// </summary>
    /// <param name="cardAction"></param>
    private void ForeachCardDelegate(Action<ZjhCard> cardAction)
    {
      foreach (ZjhCard myListCard in this.MyListCard)
        cardAction(myListCard);
    }
  }
}
