/*
 * Shows one player's seat in the QHB game, with avatar, frame, name and gold, and animates coin
 * gains there. Start subscribes to two manager events. A money-change sync spawns pooled coin
 * effects only for the coins beyond those already counted in AddCout. A game result stores
 * WinMoney and starts a delayed coroutine that flies a win label to the seat. Only the local
 * player's seat then adds that win to its displayed gold.
 */
using Assets.Scripts.Core.UI;
using Assets.Scripts.Game.QHB.Manager;
using DG.Tweening;
using foundation;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Game.QHB.UI
{
    public class QHBPlayerItem : MonoBehaviour
    {
        public long PlayerId;
        public long WinMoney;
        public long AddCout;
        public long PlayerGold;
        public Image IconImage;
        public Image IconKuangImage;
        public Text NameText;
        public Text GoldText;

        void Start()
        {
            GameSingle<QHBGameManager>.Instance.addEventListener("GameResult", GameResult);
            GameSingle<QHBGameManager>.Instance.addEventListener("SynMoneyChange", SynMoneyChange);
        }
        private void SynMoneyChange(EventX obj)
        {
            NetWork.QHB.QHBPBSynMoneyChange res = (NetWork.QHB.QHBPBSynMoneyChange)obj.mData;
            // GameeCost is the money value of one coin; for example, selfResult 5000 with cost
            // 1000 gives 5 coins, and integer division drops any remainder.
            var ScaleModelSize = GameSingle<QHBGameController>.Instance.GameeCost;
            if (PlayerId == Module.Common.Manager.CommonManager.UserData.roleId)
            {
                // Setting the local count from selfResult first means that, when this seat's
                // showResult entry matches it, c comes out 0 and no coins animate.
                AddCout = res.selfResult / ScaleModelSize;
            }
            foreach (var result in res.showResult)
            {
                if (result.key == PlayerId)
                {
                    // Only the increment is animated: value 7000, cost 1000 and AddCout 5 give c =
                    // 2, so two coins spawn.
                    var c = result.value / ScaleModelSize - AddCout;
                    if(c > 0)
                        AddAnimation(c);
                }
            }
        }
        public void AddAnimation(long cout)
        {
            // Counting the coins before spawning them makes the next sync animate only what is
            // new.
            AddCout += cout;
            for (int i = 0; i < cout; i++)
            { 
                // The prefab suffix is the cost in thousands, so a cost of 2000 loads "AddCoin2".
                var effect = GameSingle<Tools.GamePoolManager>.Instance.GetPool("Game/QHB/Prefabs/AddCoin" + (GameSingle<QHBGameController>.Instance.GameeCost / 1000).ToString(), Vector3.zero);
                effect.transform.SetParent(transform.parent);
                effect.transform.localScale = Vector3.one;
                var qhbAni = effect.GetComponent<QHBAnimation>();
                // Random.Range with ints excludes the maximum, so the start is jittered by -50 to
                // 49 on each axis around the seat.
                Vector2 StartPos = transform.localPosition + new Vector3(Random.Range(-50, 50), Random.Range(-50, 50));
                Vector2 EndPos = new Vector2(0, 200) + new Vector2(Random.Range(-50, 50), Random.Range(-50, 50));
                var tween = qhbAni.TargetAnimation(StartPos, EndPos, 0.75f);
                tween.SetEase(Ease.OutExpo);
                // The second stage reparents the coin, moves it to local (0, -140) for 0.75 s and
                // returns it to the pool when that move ends.
                tween.onComplete = () =>
                {
                    effect.transform.SetParent(GameSingle<QHBGameController>.Instance.RotateHongBaoOpenGameObject.transform);
                    effect.transform.DOLocalMove(new Vector2(0, -140), 0.75f).onComplete = () =>
                    {
                        GameSingle<Tools.GamePoolManager>.Instance.IntoPool(effect);
                    };
                };
            }
        }
        void GameResult(EventX obj)
        {
            NetWork.QHB.QHBPBHongBaoResult res = (NetWork.QHB.QHBPBHongBaoResult)obj.mData;
            // The local player's win is the sum of all selfResult entries; it is credited once, so
            // the showResult loop below is skipped for this seat.
            if (PlayerId == Module.Common.Manager.CommonManager.UserData.roleId && res.selfResult.Length != 0)
            {
                // Entries are summed, so selfResult [1000, 2500] gives WinMoney 3500.
                var winmoney = 0L;
                for (int i = 0; i < res.selfResult.Length; i++)
                {
                    winmoney += res.selfResult[i];
                }

                WinMoney = winmoney;
                StartCoroutine(ShowMyResult());
                return;
            }
            foreach (var result in res.showResult)
            {
                // Other seats take their first positive entry and return, so at most one result
                // coroutine starts per event.
                if (result.key == PlayerId && result.value > 0)
                {
                    Debug.Log("玩家：" + result.key + "赢得" + result.value);
                    WinMoney = result.value;

                    StartCoroutine(ShowMyResult());
                    return;
                }
            }
        }
        public void SetPlyaerInfo(PlayerItemData playeritemData)
        {
            if (playeritemData == null) return;
            PlayerId = playeritemData.playerid;
            IconImage.sprite = ResourceManager.LoadABSprite("Common/Lobby/Image/Person/icon_" + playeritemData.IconId.ToString());
            IconKuangImage.sprite = ResourceManager.LoadABSprite("Common/Lobby/Image/Person/frame_" + playeritemData.IconKuangId.ToString());
            NameText.text = playeritemData.Name;
            // A zero Money leaves the previous PlayerGold and gold text in place.
            if(playeritemData.Money != 0)
            {
                PlayerGold = playeritemData.Money;
                // Money is shown in thousands with two decimals, so 12500 displays as "12.50".
                GoldText.text = (playeritemData.Money / 1000f).ToString("#0.00");
            }
            
        }
        IEnumerator ShowMyResult()
        {
            // The flying result waits 5 seconds after the result event.
            yield return new WaitForSeconds(5);
            //受到金币飞行
            var effect = Instantiate(ResourceManager.LoadABGameObject("Game/QHB/Prefabs/PlayerWinEffect"));
            effect.transform.SetParent(transform.parent);
            effect.transform.localPosition = Vector3.zero;
            effect.transform.localScale = Vector3.one;
            // The first child's Text shows the win in thousands, for example "+3.50" for 3500.
            effect.transform.GetChild(0).GetComponent<Text>().text = "+" + (WinMoney / 1000f).ToString("#0.00");
            var tween = effect.GetComponent<QHBAnimation>().TargetAnimation(Vector3.zero, transform.localPosition,1.5f);
            tween.SetEase(Ease.OutExpo);
            tween.onComplete = () =>
            {
                GameSingle<Common.ADDMoneyAmt>.Instance.PlayAmt(transform,3);
                var ani = effect.transform.DOScale(Vector3.zero, 1f);
                ani.SetEase(Ease.InBack, 2);
                ani.onComplete = () =>
                {
                    // Only the local player's seat adds the win to its gold; other seats keep
                    // their shown gold.
                    if (PlayerId == Module.Common.Manager.CommonManager.UserData.roleId)
                    {
                        Debug.Log("PlayerGold:" + PlayerGold + ",WinMoney" + WinMoney);
                        PlayerGold += WinMoney;
                        GoldText.text = (PlayerGold / 1000f).ToString("#0.00");
                    }
                    GameObject.Destroy(effect);
                };
            }; 
        }
    }
}
