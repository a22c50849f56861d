/*
 * Builds the hall's left column of category buttons and fills the central game scroll view when a
 * category is picked. Start reuses the category root cached on EldatoHallManager or fetches it
 * with RequestGameCategory. CreateGameCategory then creates one button per category and routes its
 * clicks through RequestGameItem, which loads a category's sub games once before OnBtnClick fills
 * the list. _gameCategories and the manager's cached root and last selected type are the shared
 * state. Two shortcut buttons open the sub games named in the settings. Start also checks the
 * balance, six seconds late when returning from an H5 game.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Module.Common.Manager;
using Assets.Scripts.Module.EldatoHall.Mananger;
using Assets.Scripts.Module.GameH5;
using Assets.Scripts.Module.Tool;
using Assets.Scripts.Module.Tool.iOSTool;
using Assets.Scripts.Tools;
using LitJson;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Assets.Scripts.Module.EldatoHall.Ui
{
    /// <summary>
    /// 大厅面板
    /// </summary>
    public class CustomHallPanel : MonoBehaviour
    {

        #region Variable

        /// <summary>
        /// Holds the two scroll views used here: ScrollViewGameList receives the game rows, and
        /// ScrollViewShow is told to recheck scrolling after each refresh.
        /// </summary>
        public CenterRight centerRight;

        public GameObject panelLeftPanel;

        public GameObject panelLeftPanel2;

        /// <summary>
        /// Hidden template for category buttons; clones are created under its parent, and the
        /// rebuild loops delete every child after the first, so the template must be the parent's
        /// first child to survive.
        /// </summary>
        public GameObject leftBtnTemplte;

        public GameObject gameItem;

        public GameObject gameH5Item;

        public Button btnQccm;
        public Button btnQcys;

        /// <summary>
        /// Categories currently shown; set from the cached or freshly parsed root before any button
        /// is built, and searched by GetGameCategory on the gameId string.
        /// </summary>
        private List<ThirdGameCategory> _gameCategories;

        /// <summary>
        /// Button whose list is on screen; used to ignore repeat clicks on the same category.
        /// </summary>
        private HallTypeSelectBtnVi _lastBtnVi;


        // 棋轱轳
        private ThirdGameItem _thirdGameQccm;

        //抢庄牌九
        private ThirdGameItem _thirdGameQcys;

        #endregion

        /// <summary>
        /// Awake
        /// </summary>
        private void Awake()
        {
            // Hidden so that only its clones, which the build loops activate, appear in the
            // column.
            leftBtnTemplte.SetActive(false);

            btnQccm.onClick.AddListener(OnBtnQccmClick);
            btnQcys.onClick.AddListener(OnBtnQcysClick);
        }

        private void Start()
        {
            // The root is kept on the manager, so reopening the panel rebuilds the buttons from
            // memory instead of calling the server again.
            if (EldatoHallManager.Instance.thirdGameCategoryRoot == null)
            {
                RequestGameCategory();
            }
            else
            {
                _gameCategories = EldatoHallManager.Instance.thirdGameCategoryRoot.gameCategories;
                CreateGameCategory();
            }

            //如果是从其他h5游戏退出回到大厅，需要audit刷新余额
            if (GameH5Manager.Instance.isAlreadyEnterH5)
            {
                StartCoroutine(DelayCheckMoney());
            }
            else
            {
                CheckMoney();
            }
        }

        /// <summary>
        /// Acts only when the balance is zero or negative: it reads the JSON saved under
        /// lastSubGame and passes its gameId and subGameId to LogoutThirdGames; a missing or empty
        /// preference does nothing.
        /// </summary>
        private void CheckMoney()
        {
            if (CommonManager.Money <= 0)
            {
                var stJson = PlayerPrefs.GetString("lastSubGame");
                if (!string.IsNullOrEmpty(stJson))
                {
                    var stData = JsonMapper.ToObject(stJson);
                    HttpManager.Instance.LogoutThirdGames(stData["gameId"].ToString(), stData["subGameId"].ToString());
                }
            }
        }

        private IEnumerator DelayCheckMoney()
        {
            // The check runs only after this six-second wait and reads CommonManager.Money as it
            // stands then.
            yield return new WaitForSeconds(6);

            CheckMoney();
        }

        /// <summary>
        /// 点击大类回调， 根据不同的类型请求子游戏列表
        /// </summary>
        private void OnBtnClick(HallTypeSelectBtnVi vi)
        {
            HelpUtils.PlayButtonSound();
            GameDebug.Log($"CustomHallPanel onClicked {vi.selectType}");

            // A repeat click on the active category does nothing. _lastBtnVi is only set at the
            // end, so an early return below leaves the next click free to retry.
            if (_lastBtnVi == vi)
            {
                return;
            }

            EldatoHallManager.Instance.lastHallSelectedType = vi.selectType;

            // This category lists the manager's full game list rather than third-party sub games;
            // both branches use gameH5Item as the row prefab.
            if (vi.selectType == EHallSelectType.QiLanmelin)
            {
                centerRight.ScrollViewGameList.ViewItem = gameH5Item;
                
                var games = EldatoHallManager.Instance.GetGamesList();
                if (games == null)
                {
                    return;
                }

                // Orders the games by ascending weight through SortGameList before they are
                // wrapped.
                games.Sort(SortGameList);

                //修改数据结构
                var thirdGameItemList = new List<ThirdGameItem>();
                for (var a = 0; a < games.Count; a++)
                {
                    // Each Game is wrapped as a non-third-party ThirdGameItem so that one scroll
                    // view item type can show both kinds.
                    thirdGameItemList.Add(new ThirdGameItem()
                    {
                        isThirdParty = false,
                        gameData = games[a],
                    });
                }

                centerRight.ScrollViewGameList.RefreshPrefabs(thirdGameItemList, false);
            }
            else
            {
                //添加GameInfo
                AddGameToSubGameList(vi.thirdSubGameDatas);

                centerRight.ScrollViewGameList.ViewItem = gameH5Item;
                centerRight.ScrollViewGameList.RefreshPrefabs(vi.thirdSubGameDatas, false);

                GameDebug.Log($"CustomHallPanel onClicked {vi.selectType} {vi.thirdSubGameDatas.Count}");
            }

            // Runs after either branch so scrolling is re-evaluated for the new number of rows.
            centerRight.ScrollViewShow.CheckWhetherAllowMove();

            _lastBtnVi = vi;
        }

        /// <summary>
        /// 添加子游戏信息
        /// </summary>
        /// <param name="subGameList"></param>
        private void AddGameToSubGameList(List<ThirdGameItem> subGameList)
        {
            // Links each sub game to a Game by comparing the Game id, as a string, with subGameId;
            // for example id 70001 matches subGameId "70001".
            var games = EldatoHallManager.Instance.GetGamesList();
            if (games == null || subGameList == null)
            {
                return;
            }

            for (var i = 0; i < subGameList.Count; i++)
            {
                global::Game game = null;
                // Linear search; the first match wins.
                for (var n = 0; n < games.Count; n++)
                {
                    if (games[n].id.ToString() == subGameList[i].subGameId)
                    {
                        game = games[n];
                        break;
                    }
                }

                // Assigned even when nothing matched, which sets gameData to null and replaces any
                // earlier value.
                subGameList[i].gameData = game;
            }
        }

        private void RequestThirdGames()
        {
            // Shows the GameList waiting indicator with 10; the success callback stops it before
            // parsing.
            UGUITool.ShowTimeWaiting(LoadingType.GameList, 10);
            HttpManager.Instance.GameListLoginThirdGames(data =>
            {
                try
                {
                    UGUITool.StopWaiting(LoadingType.None);
                    GameDebug.Log(data);
                    // A parse failure, including a null root, lands in the catch and offers a
                    // retry through a single-button message. The error callback only logs.
                    var root = JsonConvert.DeserializeObject<ThirdGameCategoryRoot>(data);
                    _gameCategories = root.gameCategories;
                    // Cached on the manager before the buttons are built, so later panels can
                    // reuse it.
                    EldatoHallManager.Instance.thirdGameCategoryRoot = root;
                    CreateThirdGames();
                }
                catch (Exception e)
                {
                    GameDebug.LogError($"RequestThirdGames error: {e.Message}");
                    UGUITool.ShowSingleMessage("数据解析失败，请重试", () =>
                    {
                        RequestThirdGames();
                    });
                }
            },
            err =>
            {
                GameDebug.LogError($"GameListLoginThirdGames err: {err}");
            });
        }

        /// <summary>
        /// Scans for the category whose gameId is "5" and takes from it the sub games with ids
        /// 70001 and 70002. The break stops at the first such category, and both fields keep their
        /// old values when nothing matches.
        /// </summary>
        private void InitQccmData()
        {
            for (var i = 0; i < _gameCategories.Count; i++)
            {
                var gameId = _gameCategories[i].gameId;
                if (gameId == (5).ToString())
                {
                    // 棋牌
                    for (var k = 0; k < _gameCategories[i].subGameItems.Count; k++)
                    {
                        var subGame = _gameCategories[i].subGameItems[k];

                        var subGameId = subGame.subGameId;
                        if (subGameId == "70001")
                        {
                            // 抢庄牌九
                            _thirdGameQcys = subGame;
                        }

                        if (subGameId == "70002")
                        {
                            // 棋轱轳
                            _thirdGameQccm = subGame;
                        }
                    }

                    break;
                }
            }
        }

        /// <summary>
        /// 创建分类按钮
        /// </summary>
        private void CreateThirdGames()
        {
            // 销毁旧游戏按钮
            var parent = leftBtnTemplte.transform.parent;
            // Starts at 1 to keep the first child. Destroy is deferred to the end of the frame, so
            // childCount stays constant during the loop and no child is skipped.
            for (var i = 1; i < parent.childCount; i++)
            {
                Destroy(parent.GetChild(i).gameObject);
            }

            // Must run before the two SetActive calls below, which show each shortcut only if its
            // sub game was found.
            InitQccmData();

            btnQccm.gameObject.SetActive(_thirdGameQccm != null);
            btnQcys.gameObject.SetActive(_thirdGameQcys != null);

            var lastHallSelectedType = EldatoHallManager.Instance.lastHallSelectedType;

            // 创建大类按钮
            for (var i = 0; i < _gameCategories.Count; i++)
            {
                var gameCategory = _gameCategories[i];

                var go = NuiTool.InstancePrefabs(leftBtnTemplte, parent);
                var cpt = go.GetComponent<HallTypeSelectBtnVi>();

                go.SetActive(true);

                // A non-numeric gameId leaves gI at 0: "3" gives the name "3" and selectType 3,
                // while "abc" gives 0.
                int.TryParse(gameCategory.gameId, out var gI);
                go.name = gI.ToString();

                cpt.selectType = (EHallSelectType)gI;

                // Sub games come straight from the category here, so clicks go directly to
                // OnBtnClick without passing through RequestGameItem.
                cpt.thirdSubGameDatas = gameCategory.subGameItems;
                cpt.onClick = OnBtnClick;

                // icon
                var icon = ResourceManager.LoadABSprite("Common/Module/EldatoHall/ThirdGameBtnIcon/" + gameCategory.gameId);
                // Keeps the prefab's sprite when no icon exists; gameId "3" loads
                // ThirdGameBtnIcon/3 here and ThirdGameBtnIcon/3_sel for the selected state.
                if (icon != null)
                {
                    cpt.GetComponent<Image>().sprite = icon;
                }

                //选中后切换文字
                var sel = ResourceManager.LoadABSprite("Common/Module/EldatoHall/ThirdGameBtnIcon/" + gameCategory.gameId + "_sel");
                var uguiSel = cpt.GetComponent<UGUISelect>();
                uguiSel.InitMyTempSprite();
                uguiSel.MySpriteChange = sel;


                // 大厅记录的序号
                if (lastHallSelectedType != EHallSelectType.LiveVideo)
                {
                    // 当前游戏匹配
                    if (lastHallSelectedType == cpt.selectType)
                    {
                        // Restores the category chosen before leaving the hall; if no category has
                        // that type, nothing is selected. A stored LiveVideo selects the first
                        // category instead.
                        OnBtnClick(cpt);
                        uguiSel.OnImgClick(cpt.gameObject);
                    }
                }
                else
                {
                    // 默认选中第一个大类
                    if (i == 0)
                    {
                        OnBtnClick(cpt);
                        uguiSel.OnImgClick(cpt.gameObject);
                    }
                }
            }
        }

        /// <summary>
        /// Ascending-weight comparer for List.Sort: weights 2 and 5 give -1, so the weight-2 game
        /// comes first. Equal weights give 0, and List.Sort is unstable, so their order may change.
        /// </summary>
        private int SortGameList(global::Game game1, global::Game game2)
        {
            if (game1.weight < game2.weight)
            {
                return -1;
            }
            if (game1.weight > game2.weight)
            {
                return 1;
            }
            return 0;
        }

        private void OnBtnQccmClick()
        {
            // Opens whatever CreateGameCategory or InitQccmData last assigned; the button is shown
            // only when that value is non-null.
            GameH5Manager.Instance.JumpToSubGame(_thirdGameQccm);
        }
        private void OnBtnQcysClick()
        {
            GameH5Manager.Instance.JumpToSubGame(_thirdGameQcys);
        }

        #region 第三游戏父大类列表分部（自定义）

        /// <summary>
        /// Fetches the category root with the GameList waiting indicator and 20. A parse or network
        /// failure offers RequestGameCategory again through a two-button message. Buttons are built
        /// outside the try, so an error while building is not reported as a parse failure.
        /// </summary>
        private void RequestGameCategory()
        {
            UGUITool.ShowTimeWaiting(LoadingType.GameList, 20);
            HttpManager.Instance.GetGameListBig(response =>
            {
                UGUITool.StopWaiting(LoadingType.None);
                var isDataValid = false;
                try
                {
                    var root = JsonConvert.DeserializeObject<ThirdGameCategoryRoot>(response);
                    _gameCategories = root.gameCategories;
                    EldatoHallManager.Instance.thirdGameCategoryRoot = root;

                    GameDebug.Log("GetGameListBig " + response);

                    isDataValid = true;
                }
                catch (Exception e)
                {
                    GameDebug.LogError("RequestGameCategory error: " + e.Message);
                    // 提示重试
                    UGUITool.ShowDoubleMessage("解析大类数据失败，请重试", RequestGameCategory, null);
                }

                if (isDataValid)
                {
                    CreateGameCategory();
                }
            },
                err =>
                {
                    // 提示重试
                    UGUITool.ShowDoubleMessage("解析大类数据失败，请重试", RequestGameCategory, null);
                });
        }

        /// <summary>
        /// 通过大类获取父游戏列表
        /// </summary>
        /// <param name="gameId"></param>
        /// <returns></returns>
        private ThirdGameCategory GetGameCategory(string gameId)
        {
            // Returns the first category whose gameId string equals the argument, or null.
            for (var i = 0; i < _gameCategories.Count; i++)
            {
                if (_gameCategories[i].gameId == gameId)
                {
                    return _gameCategories[i];
                }
            }

            return null;
        }

        /// <summary>
        /// Loads a category's sub games once. When subGameItems is null it calls GetGameListSmall
        /// with the numeric type, stores the result on both the button and the category, then calls
        /// OnBtnClick. Otherwise it reuses the stored list. The category lives in the manager's
        /// cached root, so later visits skip the request.
        /// </summary>
        private void RequestGameItem(HallTypeSelectBtnVi vi)
        {
            // The type is turned back into a gameId string, so selectType 3 gives "3", which
            // matches how the buttons were built from int-parsed ids.
            var gameCategory = GetGameCategory(((int)vi.selectType).ToString());
            if (gameCategory.subGameItems == null)
            {
                UGUITool.ShowTimeWaiting(LoadingType.GameList, 10);
                HttpManager.Instance.GetGameListSmall((int)vi.selectType,
                response =>
                {
                    UGUITool.StopWaiting(LoadingType.None);

                    var isDataValid = false;
                    try
                    {
                        GameDebug.Log("GetGameListSmall " + response);

                        // An empty response is stored as an empty list, so the category counts as
                        // loaded and is not requested again.
                        if (!string.IsNullOrEmpty(response))
                        { 
                            var root = JsonConvert.DeserializeObject<ThirdGameItemRoot>(response);
                            vi.thirdSubGameDatas = root.subCategories;
                        }
                        else
                        {
                            vi.thirdSubGameDatas = new List<ThirdGameItem>();
                        }
                       
                        gameCategory.subGameItems = vi.thirdSubGameDatas;
                        isDataValid = true;
                    }
                    catch (Exception e)
                    {
                        GameDebug.LogError($"GetGameListSmall error: {e.Message} {vi.selectType}");
                        UGUITool.ShowDoubleMessage("获取子类列表失败，请点击重试", () =>
                        {
                            RequestGameItem(vi);
                        }, null);
                    }

                    if (isDataValid)
                    {
                        // Called outside the try, so an exception while filling the list is not
                        // shown as a load failure.
                        OnBtnClick(vi);
                    }
                },
                err =>
                {
                    UGUITool.ShowDoubleMessage("获取子类列表失败，请点击重试", () =>
                    {
                        RequestGameItem(vi);
                    }, null);
                });
            }
            else
            {
                vi.thirdSubGameDatas = gameCategory.subGameItems;
                OnBtnClick(vi);
            }
        }

        private void CreateGameCategory()
        {
            var setting = EldatoHallManager.Instance.thirdGameCategoryRoot;
            // Here the shortcut targets come from the root's if_switch settings rather than from
            // scanning the categories.
            _thirdGameQcys = setting.if_switch.game_id_70001;
            _thirdGameQccm = setting.if_switch.game_id_70002;

            btnQccm.gameObject.SetActive(_thirdGameQccm != null);
            btnQcys.gameObject.SetActive(_thirdGameQcys != null);


            // 销毁旧游戏按钮
            var parent = leftBtnTemplte.transform.parent;
            // Same deferred-destroy loop as in CreateThirdGames; it keeps the first child.
            for (var i = 1; i < parent.childCount; i++)
            {
                Destroy(parent.GetChild(i).gameObject);
            }

            btnQccm.gameObject.SetActive(_thirdGameQccm != null);
            btnQcys.gameObject.SetActive(_thirdGameQcys != null);

            var lastHallSelectedType = EldatoHallManager.Instance.lastHallSelectedType;

            // 创建大类按钮
            for (var i = 0; i < _gameCategories.Count; i++)
            {
                var gameCategory = _gameCategories[i];

                var go = NuiTool.InstancePrefabs(leftBtnTemplte, parent);
                var cpt = go.GetComponent<HallTypeSelectBtnVi>();

                go.SetActive(true);

                int.TryParse(gameCategory.gameId, out var gI);
                go.name = gI.ToString();

                cpt.selectType = (EHallSelectType)gI;

                // These buttons start with no sub game list of their own, so clicks go through
                // RequestGameItem and the list is fetched on first use.
                cpt.onClick = RequestGameItem;

                // icon
                var icon = ResourceManager.LoadABSprite("Common/Module/EldatoHall/ThirdGameBtnIcon/" + gameCategory.gameId);
                if (icon != null)
                {
                    cpt.GetComponent<Image>().sprite = icon;
                }

                //选中后切换文字
                var sel = ResourceManager.LoadABSprite("Common/Module/EldatoHall/ThirdGameBtnIcon/" + gameCategory.gameId + "_sel");
                var uguiSel = cpt.GetComponent<UGUISelect>();
                uguiSel.InitMyTempSprite();
                uguiSel.MySpriteChange = sel;


                // 大厅记录的序号
                if (lastHallSelectedType != EHallSelectType.LiveVideo)
                {
                    // 当前游戏匹配
                    if (lastHallSelectedType == cpt.selectType)
                    {
                        // Restoring the selection also fires the sub game request for that
                        // category.
                        RequestGameItem(cpt);
                        uguiSel.OnImgClick(cpt.gameObject);
                    }
                }
                else
                {
                    // 默认选中第一个大类
                    if (i == 0)
                    {
                        RequestGameItem(cpt);
                        uguiSel.OnImgClick(cpt.gameObject);
                    }
                }
            }
        }

        #endregion

    }
}
