/*
 * Loads the recharge pay types from the server and walks the user through three levels. First the
 * user picks a pay type from a row of buttons. Then the user picks a channel, either from a list
 * of second-level buttons or, when there is only one channel, from a single jump button. Last, the
 * user enters an amount in the third panel and sends the order. OnInit fetches the data, stores it
 * in ChongZhiMananger.MyData and hands it to SetPanelState2, which builds the buttons and selects
 * the first one. The chosen pay type and channel are kept in _lastPayType and _lastPayChild, and
 * OnStartMoney reads both to build the order request.
 */
using System.Collections;
using System.Collections.Generic;
using Assets.Loader.Scripts.UI;
using Assets.Scripts.Core.Common;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Manager;
using Assets.Scripts.Module.Common.Manager;
using Assets.Scripts.Module.Common.Ui.BaseScrollView;
using Assets.Scripts.Module.EldatoChongZhi.Mananger;
using Assets.Scripts.Module.EldatoHall.Mananger;
using Assets.Scripts.Module.Recharge.Mananger;
using Assets.Scripts.Module.Tool;
using Assets.Scripts.Module.Tool.iOSTool;
using Assets.Scripts.Tools;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

namespace Assets.Scripts.Module.EldatoChongZhi.Ui
{
public class ChongZhiPanel : NBasePanel
{
    public GameObject BtnX;
    public GameObject StateZfbOrYhk;
    public Assets.Scripts.Module.Common.Ui.BaseScrollView.BaseScrollView ZfbWxYhkScrollView;
    public GameObject ResetMoney;
    public GameObject StartMoney;
    bool _isPaused = false;
    public GameObject BtnChat;
    public GameObject BtnChongzhiRecord;

    [Header("New")]
    public GameObject template;
    public GameObject panelTitlePayGo;
    public Text titlePay;
    public Image payBg;
    //从原来二级界面弹出二级3界面
    public GameObject panelSecond;
    public GameObject secondTemplate;
    public GameObject panelThird;
    public GameObject btnPanelThirdExit;
    public BaseScrollView thirdScrollView;
    public InputField thirdMoneyInput;
    public GameObject btnStart2;

    //第二级界面调出面板的，第二级
    public GameObject panelSecondEmpty;
    public GameObject btnSecondDownload;
    public GameObject btnSecondEmptyJumpThird;
    //第二级 界面 充值名字
    public Text txtSecondEmptyTitle;


    public Text txtThirdTitle;
    public Text txtThirdTip;
    public Text txtThirdAmountLimits;
    

    /// <summary>
    /// Pool of second-level buttons reused across pay types; it only grows, and entries beyond the
    /// current child count are hidden rather than destroyed.
    /// </summary>
    List<PayBtnSecondVi> _payBtnSecondViList = new List<PayBtnSecondVi>();
    /// <summary>
    /// Holds only the clones made for pay types after the first; the template itself serves as the
    /// first button, so it is never in this list and never destroyed.
    /// </summary>
    List<GameObject> _payBtnList = new List<GameObject>();

    /// <summary>
    /// When this is null, OnStartMoney sends amount id -1; OnInit resets it on every open.
    /// </summary>
    public CzList lastCzListClicked;
    /// <summary>
    /// Set on each pay-type selection and read by the download, jump and start handlers.
    /// </summary>
    CzPaytype _lastPayType;
    /// <summary>
    /// Channel chosen at the third level; its channel and channelName go into the order request.
    /// </summary>
    CzPayChild _lastPayChild;
    const string _BASEPATH = "Common/Raws/dwchall";


    #region 充值记录
    /// <summary>
    /// Kept in a field so the completion callback can read the loaded result through it.
    /// </summary>
    PhpLoader<PhpPaymentMyT<Record>> MyUrlData;
    string Url = "/api/recharge/order_list";
    #endregion

    protected override void OnStart()
    {
        UGUIEventTriggerListener.Get(BtnX).onClick += OnBtnX;
        UGUIEventTriggerListener.Get(ResetMoney).onClick += OnResetMoney;
        UGUIEventTriggerListener.Get(StartMoney).onClick += OnStartMoney;
        UGUIEventTriggerListener.Get(BtnChat).onClick += OnBtnChat;
        UGUIEventTriggerListener.Get(BtnChongzhiRecord).onClick += OnBtnChongzhiRecord;        
        UGUIEventTriggerListener.Get(btnSecondDownload).onClick += OnBtnSecondDownload;
        UGUIEventTriggerListener.Get(btnSecondEmptyJumpThird).onClick += OnBtnSecondEmptyJumpThird;
        UGUIEventTriggerListener.Get(btnPanelThirdExit).onClick += o=> panelThird.SetActive(false);
        // The second start button shares the OnStartMoney handler, so both read the same input and
        // selection state.
        UGUIEventTriggerListener.Get(btnStart2).onClick += OnStartMoney;

        // The second-level template stays hidden; only its clones are shown.
        secondTemplate.SetActive(false);
        panelSecond.SetActive(false);
        panelThird.SetActive(false);
    }

    /// <summary>
    /// Amount lists keyed by pay type name; SetPayTypePanel falls back to an empty array when a key
    /// is missing.
    /// </summary>
    Dictionary<string, CzList[]> _amountDict = new Dictionary<string, CzList[]>();
    [System.Serializable]
    public class ChongZhiInfo
    {
        public string chongZhiType;
        public GameObject btnPay;
        public GameObject title;       
    }

    protected override void OnInit()
    {
        // The parent of the record button is hidden on every open.
        Extensions.setActive(BtnChongzhiRecord.transform.parent, false);

        BaseNDoTween.StartScaleAnimaton(null, false);
        lastCzListClicked = null;
        // Cleared here and set in OnRemove, so a response that arrives after the panel is removed
        // is dropped by SetPanelState2.
        _isDestroyed = false;

        // Both the success and error callbacks stop this waiting indicator.
        UGUITool.ShowTimeWaiting(6, 15.0f);
        HttpManager.Instance.GetRechargeGoods(
            msg =>
            {
                UGUITool.StopWaiting();
                GameDebug.Log("GetRechargeGoods " + msg);

                // The response is stored before its code is checked, so MyData is non-null even
                // when the server returns an error; SetPayTypePanel2 only bails out when it is
                // null.
                var phpData = JsonConvert.DeserializeObject<PhpPaymentMyT<CzPaytype>>(msg);
                AlwaySingle<ChongZhiMananger>.Instance.MyData = phpData;

                if (phpData.code == 200)
                {
                    SetPanelState2(phpData.data);
                }
                else
                {
                    UGUITool.ShowSingleStaticMessage(phpData.msg);
                }
            },
            err =>
            {
                UGUITool.StopWaiting();
                UGUITool.ShowSingleStaticMessage(err);
            }
            );
    }

    protected override void OnRemove()
    {
        _isDestroyed = true;
    }


    void OnApplicationPause(bool pauseStatus)
    {
        _isPaused = pauseStatus;
    }

    /// <summary>
    /// Losing focus stops the waiting indicator, so the one raised by OnStartMoney does not stay up
    /// while the app is in the background.
    /// </summary>
    void OnApplicationFocus(bool hasFocus)
    {
        _isPaused = !hasFocus;
        if (_isPaused)
        {
            UGUITool.StopWaiting();
        }
    }

    bool _isDestroyed = false;

    #region New


    /// <summary>
    /// Rebuilds the pay-type buttons from scratch on each call. With an empty array the old clones
    /// are destroyed and nothing is selected.
    /// </summary>
    private void SetPanelState2(CzPaytype[] phpData)
    {
        GameDebug.Log($"SetPanelState2 _isDestroyed:{_isDestroyed}");
        if (_isDestroyed)
        {
            return;
        }



        foreach (var oldBtn in _payBtnList)
        {
            GameObject.Destroy(oldBtn);
        }
        _payBtnList.Clear();
        // The template is reused as the first button on every rebuild, so its old listeners must
        // be cleared or clicks would fire once per earlier build.
        template.GetComponent<Button>().onClick.RemoveAllListeners();

        GameObject defSelect = null;
        for (var i = 0; i < phpData.Length; i++)
        {
            var payType = phpData[i];
            // Index 0 reuses the template; every later index clones it under the same parent so
            // the buttons line up in one layout.
            var newBtn = i == 0 ? template : GameObject.Instantiate(template, template.transform.parent);
            if (i != 0)
            {
                _payBtnList.Add(newBtn);
            }
            newBtn.name = payType.name;
            newBtn.SetActive(true);



            // If no sprite exists for this name, the prefab's icon is kept.
            var spIcon = ResourceManager.LoadABSprite("Common/Raws/dwchall/icon_" + payType.name);
            if (spIcon != null)
            {
                newBtn.transform.Find("icon").GetComponent<Image>().sprite = spIcon;
            }

            newBtn.transform.Find("title").GetComponent<Text>().text = payType.title.ToUpper();
            // newBtn and payType are declared inside the loop, so each listener captures its own
            // button and pay type.
            newBtn.GetComponent<Button>().onClick.AddListener(() => OnBtnPayClick2(newBtn, payType));

            if (i == 0)
            {
                defSelect = newBtn;

                //默认进来 (默认选中第一个)
                OnBtnPayClick2(newBtn, payType);
            }
        }

        if (defSelect != null)
        {
            defSelect.GetComponent<UGUISelect>().OnImgClick(defSelect);
        }

    }

    /// <summary>
    /// Waits one frame, then shows the amount list stored for the given pay type and records that
    /// type as the last one used.
    /// </summary>
    IEnumerator SetPayTypePanel(ChongZhiInfo payInfo)
    {

        yield return 1;

        if (AlwaySingle<ChongZhiMananger>.Instance.MyData == null)
        {
            yield break;
        }
        CzList[] czList = new CzList[0];

        // Appending "" turns a null type into an empty string, so ContainsKey never gets a null
        // key.
        if (_amountDict.ContainsKey(payInfo.chongZhiType + ""))
        {
            czList = _amountDict[payInfo.chongZhiType + ""];
        }

        var data = AlwaySingle<ChongZhiMananger>.Instance.QuickPayData;


        var paytype = payInfo.chongZhiType;
        AlwaySingle<ChongZhiMananger>.Instance.LastZfType = paytype;

        StateZfbOrYhk.SetActive(true);

        ZfbWxYhkScrollView.RefreshPrefabs(czList);


        yield break;
    }

    /// <summary>
    /// Picks the payment background and decides which second-level panel to show for the pay type.
    /// </summary>
    private void SetPayTypePanel2(GameObject btn, CzPaytype payType)
    {

        if (ChongZhiMananger.Instance.MyData == null)
        {
            return;
        }


        _lastPayType = payType;
        ChongZhiMananger.Instance.LastZfType = payType.name;

        // A type-specific background hides the title text; the default background shows it
        // instead.
        var spBg = ResourceManager.LoadABSprite("Common/Raws/dwchall/paybg_" + payType.name);
        if (spBg != null)
        {
            payBg.sprite = spBg;
            titlePay.gameObject.SetActive(false);
        }
        else
        {
            spBg = ResourceManager.LoadABSprite("Common/Raws/dwchall/paybg_default");
            titlePay.gameObject.SetActive(true);
            payBg.sprite = spBg;
        }

        // With no children, a message is shown and both second-level panels keep their previous
        // state.
        if (payType.child == null)
        {
            UGUITool.ShowSingleStaticMessage("当前支付子对象为空");
            return;
        }

        // The second-level buttons reuse whatever icon SetPanelState2 put on the pay button.
        var spIcon = btn.transform.Find("icon").GetComponent<Image>().sprite;

        // More than one child shows the list. One or zero children shows the single-button panel,
        // whose jump handler does nothing when the list is empty.
        if (payType.child.Count > 1)
        {
            panelSecond.SetActive(true);
            panelSecondEmpty.SetActive(false);
            RefreshSecondView(spIcon, payType);
        }
        else
        {
            panelSecond.SetActive(false);
            panelSecondEmpty.SetActive(true);
           
            RefreshSecondEmpty(spIcon, payType);
        }
    }



    void RefreshSecondView(Sprite spIcon, CzPaytype payType)
    {
        // Example: with 4 pooled buttons and 2 children, buttons 0 and 1 are re-initialised and
        // buttons 2 and 3 are hidden by the second loop.
        for (var i = 0; i < payType.child.Count; i++)
        {
            PayBtnSecondVi payBtnSecond = null;
            if (_payBtnSecondViList.Count > i)
            {
                payBtnSecond = _payBtnSecondViList[i];
            }
            else
            {
                payBtnSecond = GameObject.Instantiate(secondTemplate, secondTemplate.transform.parent).GetComponent<PayBtnSecondVi>();
                _payBtnSecondViList.Add(payBtnSecond);
            }

           
            payBtnSecond.gameObject.SetActive(true);
            payBtnSecond.InitData(spIcon, payType, payType.child[i], OnBtnJumpThirdClick);
        }
        for (var i = payType.child.Count; i < _payBtnSecondViList.Count; i++)
        {
            _payBtnSecondViList[i].gameObject.SetActive(false);
        }
    }


    void RefreshSecondEmpty(Sprite btnSprite, CzPaytype payType)
    {
        txtSecondEmptyTitle.text = payType.title?.ToUpper() ?? "";
        btnSecondEmptyJumpThird.GetComponent<Image>().sprite = btnSprite;
        // The download button appears only when the pay type carries a download link.
        btnSecondDownload.SetActive(!string.IsNullOrEmpty(payType.download));
    }


    /// <summary>
    /// Records the chosen channel, then fills the third panel's title, tip, amount list and limits.
    /// </summary>
    void OnBtnJumpThirdClick(CzPaytype payType, CzPayChild data)
    {
        GameDebug.Log($"OnBtnJumpThirdClick... channel:{data.channel} channelName:{data.channelName}");
        _lastPayChild = data;
        panelThird.SetActive(true);

        txtThirdTitle.text = $"{payType.title.ToUpper()}充值";
        txtThirdTip.text = data.desc;

        thirdScrollView.RefreshPrefabs(data.list);

        // min 10 and max 500 gives "10元 - 500元". Only max 500 gives " - 500元". Only min 10 gives
        // "10元". When both are 0 the limits row is hidden.
        var limitsTxt = "";
        if (data.min > 0)
        {
            limitsTxt = $"{data.min}元";
        }
        if (data.max > 0)
        {
            limitsTxt = $"{limitsTxt} - {data.max}元";
        }
        if (!string.IsNullOrEmpty(limitsTxt))
        {
            txtThirdAmountLimits.transform.parent.gameObject.SetActive(true);
            txtThirdAmountLimits.text = limitsTxt;
        }
        else
        {
            txtThirdAmountLimits.transform.parent.gameObject.SetActive(false);
        }
    }

    void OnBtnSecondDownload(GameObject go)
    {
        
        // Nothing happens until a pay type has been selected.
        if(_lastPayType == null)
        {
            return;
        }

        if (string.IsNullOrEmpty(_lastPayType.download))
        {
            UGUITool.ShowSingleStaticMessage($"{_lastPayType.title}下载地址为空");
            return;
        }

        HelpUtils.OpenUrl(_lastPayType.download);
    }

    void OnBtnSecondEmptyJumpThird(GameObject go)
    {
        if(_lastPayType == null || _lastPayType.child == null || _lastPayType.child.Count == 0)
        {
            return;
        }

        // The single-button panel always goes to the first and only channel.
        OnBtnJumpThirdClick(_lastPayType, _lastPayType.child[0]);
    }


    #endregion


    private void OnBtnPayClick2(GameObject btn, CzPaytype payType)
    {
        // Switching pay type clears any amount typed for the previous one.
        thirdMoneyInput.text = "";
        SetPayTypePanel2(btn, payType);
    }

    private void OnBtnX(GameObject obj)
    {
        RemoveStaticPanel();
    }

    private void OnResetMoney(GameObject obj)
    {
    }

    private void OnBtnChat(GameObject obj)
    {
        AlwaySingle<CzChatMananger>.Instance.SendContactList();
    }

    /// <summary>
    /// Requests this user's recharge orders and, if any exist, opens the record panel filled with
    /// them.
    /// </summary>
    private void OnBtnChongzhiRecord(GameObject obj)
    {
        PhpUrl phpUrl = new PhpUrl(AppConfig.PhpUrl + Url, true);
        phpUrl.AddParameter("uid", CommonManager.UserId + "");
        MyUrlData = new PhpLoader<PhpPaymentMyT<Record>>(phpUrl.GetPhpUrl(), () =>
        {
            {
                // The loader field may be replaced by a later click or may hold no data yet;
                // either way the callback returns without showing anything.
                if (MyUrlData == null || MyUrlData.PhpLoaderData == null)
                    return;
                if (MyUrlData.PhpLoaderData.code == 200)
                {
                    if (MyUrlData.PhpLoaderData.data.Length > 0)
                    {
                        NewRechargeRecordPanel newRecord =
                        AlwaySingle<NuiManager>.Instance.AddStaticPanel<NewRechargeRecordPanel>(typeof(NewRechargeRecordPanel), 0, 0, 0, null);

                        // Outside the Hall scene the panel is scaled to 0.88 when the last
                        // selected game has id 5; in every other case it is scaled to 0.98.
                        if (SceneManager.GetActiveScene().name != "Hall")
                        {
                            if(AlwaySingle<EldatoHallManager>.Instance.LastSelectGame.id == 5)
                            {
                                newRecord.transform.localScale = new Vector3(0.88f, 0.88f, 1f);
                            }
                            else
                            {
                                newRecord.transform.localScale = new Vector3(0.98f, 0.98f, 1f);
                            }
                        }
                        else
                        {
                            newRecord.transform.localScale = new Vector3(0.98f, 0.98f, 1f);
                        }
                        newRecord.TaskScrollView.RefreshPrefabs(MyUrlData.PhpLoaderData.data);
                    }
                    else
                    {
                        UGUITool.ShowMessageLog("充值记录暂无", false);
                    }
                }
                else
                {
                    // A server message is shown when present; otherwise the numeric code is shown.
                    if (!string.IsNullOrEmpty(MyUrlData.PhpLoaderData.msg))//如果php有错误提示的话返回php提示
                    {
                        UGUITool.ShowMessageLog(MyUrlData.PhpLoaderData.msg , false);
                        return;
                    }
                    //不然使用错误返回码
                    UGUITool.ShowMessageLog("充值记录错误代码-" + MyUrlData.PhpLoaderData.code, false);
                }
            }
        });
    }

    private void OnStartMoney(GameObject obj)
    {
        float money;
        try
        {
            // float.Parse throws on empty or non-numeric text, and the catch turns that into a
            // message without sending anything.
            money = float.Parse(thirdMoneyInput.text);
        }
        catch (System.Exception)
        {
            UGUITool.ShowSingleMessage("错误的支付金额");
            return;
        }

        // With nothing selected, the request still goes out with id -1, channel 0 and empty names.
        var amountId = -1;
        if (lastCzListClicked != null)
        {
            amountId = lastCzListClicked.id;
        }
        var channel = _lastPayChild?.channel ?? 0;
        var channelName = _lastPayChild?.channelName ?? "";
        var payType = _lastPayType?.name ?? "";

        HttpManager.Instance.SendCzUrl(payType, amountId, money, channel, channelName);
        // This indicator is cleared when the app loses focus, as handled in OnApplicationFocus.
        UGUITool.ShowWaiting();
    }

    //重置充值金额
    void RestChongZhiMoney()
    {

        var zfType = ChongZhiMananger.Instance.LastZfType;
        switch (zfType)
        {
            case "weixin":
                {
                    break;
                }
        }
    }
}
}
