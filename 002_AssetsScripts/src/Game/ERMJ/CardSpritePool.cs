/*
 * Loads 17 played-card sprites and 17 hand-card sprites from files numbered 0 to 16 and stores
 * them under card ids with two gaps in the range. Both dictionaries use the same keys.
 * GetPlayerCard throws on an unknown id, while GetHandCard returns null.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Game.ERMJ
{
    // 牌精灵池
    public class CardSpritePool
    {
        private static CardSpritePool _instance;

        public static CardSpritePool Instance
        {
            get
            {
                if (_instance == null)
                    _instance = Singleton.GetInstance<CardSpritePool>();

                return _instance;
            }
        }

        public Dictionary<int, Sprite> playedCardDic;
        public Dictionary<int, Sprite> handCardDic;
        public IEnumerator Init()
        {
            playedCardDic = new Dictionary<int, Sprite>();
            handCardDic = new Dictionary<int, Sprite>();

            // File i maps to id i for 0–9, to i+21 for 10–13 (ids 31–34) and to i+27 for 14–16
            // (ids 41–43). For example, file 15 is stored as id 42.
            for (int i = 0; i <= 16; i++)
            {
                int tem = i;
                if (i > 13)
                    tem = i + 27;
                else if (i > 9)
                    tem = i + 21;

                playedCardDic.Add(tem, ResourceManager.LoadABSprite("Game/ERMJ/Image/card_played/" + i));
                handCardDic.Add(tem, ResourceManager.LoadABSprite("Game/ERMJ/Image/card_hand/" + i));
                yield return null;
            }
        }
        public Sprite GetPlayerCard(int id)
        {
            return playedCardDic[id];
        }

        public Sprite GetHandCard(int id)
        {
            // Returns null before Init has run, or for an id outside the mapped set, so callers
            // get no sprite instead of an exception.
            if (null == handCardDic)
                return null;
            if (null != handCardDic && !handCardDic.ContainsKey(id)) return null;
            return handCardDic[id];
        }

        public void Release()
        {
            foreach (var item in playedCardDic)
            {
                Resources.UnloadAsset(item.Value);
            }
            foreach (var item in handCardDic)
            {
                Resources.UnloadAsset(item.Value);
            }
            playedCardDic.Clear();
            handCardDic.Clear();
        }
    }
}
