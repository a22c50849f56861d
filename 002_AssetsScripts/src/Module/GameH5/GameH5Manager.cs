/*
 * Holds descriptions of third-party sub-games and sends the player into one of them. JumpToSubGame
 * checks a cooldown and the coin balance. It then requests a login for the chosen item and, on a
 * 200 response, stores the returned address in lastSubGameUrl before asking the hall manager to
 * start the H5 game. GameH5Main later reads lastSubGameUrl and LastGameItem from this singleton,
 * so the manager's state is the hand-off between the two.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Tools;
using CommonManager = Assets.Scripts.Module.Common.Manager.CommonManager;
using LitJson;
using UGUITool = Assets.Scripts.Module.Tool.UGUITool;

namespace Assets.Scripts.Module.GameH5
{
    /// <summary>
    /// One playable sub-game: its parent game id, its own id and name, and flags for how it is
    /// shown.
    /// </summary>
    public class ThirdGameItem
    {
        public string gameId;

        private string _subGameId;
        public string subGameId
        {
            get
            {
                return _subGameId;
            }
            set
            {
                _subGameId = value;
            }
        }

        private string _subGameName;
        public string subGameName
        {
            get
            {
                return _subGameName;
            }
            set
            {
                _subGameName = value;
            }
        }

        /// <summary>
        /// Items count as third-party unless set otherwise.
        /// </summary>
        private bool _isThirdParty = true;

        public bool isThirdParty
        {
            get
            {
                return _isThirdParty;
            }
            set
            {
                _isThirdParty = value;
            }
        }

        private object _gameData;
        public object gameData
        {
            get
            {
                return _gameData;
            }
            set
            {
                _gameData = value;
            }
        }

        /// <summary>
        /// Items are not 3D web games unless set otherwise.
        /// </summary>
        private bool _is3DWeb = false;
        public bool is3DWeb
        {
            get
            {
                return _is3DWeb;
            }
            set
            {
                _is3DWeb = value;
            }
        }
    }

    public class ThirdGameCategory
    {
        private string _gameId;
        public string gameId
        {
            get
            {
                return _gameId;
            }
            set
            {
                _gameId = value;
            }
        }

        private string _gameName;
        public string gameName
        {
            get
            {
                return _gameName;
            }
            set
            {
                _gameName = value;
            }
        }

        private List<ThirdGameItem> _subGameItems;
        public List<ThirdGameItem> subGameItems
        {
            get
            {
                return _subGameItems;
            }
            set
            {
                _subGameItems = value;
            }
        }
    }
    public class ThirdGameCategorySwitch
    {
        public ThirdGameItem game_id_70001;
        public ThirdGameItem game_id_70002;
    }
    /// <summary>
    /// Top-level holder: the category list plus the switch object.
    /// </summary>
    public class ThirdGameCategoryRoot
    {
        List<ThirdGameCategory> _gameCategories;
        public List<ThirdGameCategory> gameCategories
        {
            get
            {
                return _gameCategories;
            }
            set
            {
                _gameCategories = value;
            }
        }

        ThirdGameCategorySwitch _if_switch;
        public ThirdGameCategorySwitch if_switch
        {
            get
            {
                return _if_switch;
            }
            set
            {
                _if_switch = value;
            }
        }
    }

    public class ThirdGameItemRoot
    {
        List<ThirdGameItem> _subCategories;
        public List<ThirdGameItem> subCategories
        {
            get
            {
                return _subCategories;
            }
            set
            {
                _subCategories = value;
            }
        }
    }


    /// <summary>
    /// Singleton that keeps the last chosen game and its address between the login request and the
    /// panel that shows it.
    /// </summary>
    public class GameH5Manager : AlwaySingle<GameH5Manager>
    {
        /// <summary>
        /// Set before the login reply arrives, so it stays non-null even if that login later fails.
        /// </summary>
        public ThirdGameItem LastGameItem;
        /// <summary>
        /// True once any entry has passed the cooldown and coin checks, whether or not its login
        /// succeeded.
        /// </summary>
        public bool isAlreadyEnterH5
        {
            get
            {
                return LastGameItem != null;
            }
        }
        public string lastSubGameUrl;
        /// <summary>
        /// Stays zero until the first attempt, which disables the cooldown for that attempt.
        /// </summary>
        float _lastEnterTime;
        /// <summary>
        /// Minimum seconds between two entry attempts.
        /// </summary>
        public float enterGameCD = 5;

        protected override void Init()
        {
        }

        protected override void OnReset()
        {
        }
        /// <summary>
        /// Control passes through the cooldown check, then the coin check, then the login request,
        /// and the response callback finishes the entry.
        /// </summary>
        public void JumpToSubGame(ThirdGameItem gameItem)
        {
            var curTime = Time.time;
            // The comparison is inclusive. With a cooldown of 5 and a previous attempt at 10.0,
            // attempts at 14.0 and 15.0 are both rejected, and one at 15.1 passes.
            if (_lastEnterTime > 0 && curTime - _lastEnterTime <= enterGameCD)
            {
                UGUITool.ShowMessageLog($"前后两次进入时间需要大于{enterGameCD}s", false);
                return;
            }

            // Stamped before the coin check, so an attempt refused for having no coins still
            // starts a new cooldown.
            _lastEnterTime = curTime;

            // A balance of zero or less offers a recharge dialog instead of logging in.
            if (CommonManager.Money <= 0)
            {
                UGUITool.ShowDoubleMessage("当前金币为0，是否立刻充值？", delegate
                {
                    AlwaySingle<Assets.Scripts.Module.EldatoHall.Mananger.EldatoHallManager>.Instance.GotoChongZhi();
                }, null, 0, false);
                return;
            }

            LastGameItem = gameItem;

            // Waiting indicator stays up until the callback calls StopWaiting.
            UGUITool.ShowTimeWaiting(300, 5f, null);
            HttpManager.Instance.LoginThirdGames(gameItem.gameId, gameItem.subGameId, delegate (string msg)
            {
                UGUITool.StopWaiting();
                var save = new JsonData();
                save["gameId"] = gameItem.gameId;
                save["subGameId"] = gameItem.subGameId;
                // Saves the chosen ids under "lastSubGame" before the response code is checked, so
                // a failed login is saved too.
                PlayerPrefs.SetString("lastSubGame", JsonMapper.ToJson(save));
                GameDebug.Log("OnJoinClickThirdParty result: " + msg);
                JsonData jsonData = JsonMapper.ToObject(msg);
                // Only code 200 counts as success. Any other code shows the server's message and
                // leaves lastSubGameUrl unchanged.
                if ((int)jsonData["code"] == 200)
                {
                    // The data field is used as the sub-game address that GameH5Main passes to
                    // ShowUrl.
                    lastSubGameUrl = jsonData["data"].ToString();
                    AlwaySingle<Assets.Scripts.Module.EldatoHall.Mananger.EldatoHallManager>.Instance.StartGameH5();
                }
                else
                {
                    UGUITool.ShowMessageLog(jsonData["msg"].ToString(), false);
                }
            });
        }
    }
}
