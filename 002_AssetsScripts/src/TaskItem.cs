/*
 * Renders one red-packet row in a scroll view. RefreshChildData receives a TaskPanel.PHPTaskData,
 * names the game from roomId, and shows the reward divided by 1000. It fills the TaskHead slots
 * from the helpers and picks a status object and countdown from the helper count, receive and
 * invalid. Clicking Start opens a TaskShow panel. Clicking BtnLingQu calls the draw API. A
 * finished countdown shows StartFail and restarts TaskPanel's list fetch.
 */
using Assets.Loader.Scripts.UI;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Manager;
using Assets.Scripts.Module.Task.Manager;
using Assets.Scripts.Module.Tool;
using Assets.Scripts.Module.Common.Manager;
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.Module.Common.Ui.BaseScrollView;
using Assets.Scripts.Module.Task.Ui;
using Assets.Scripts.Core.Common;
using System.Collections;
using System.Collections.Generic;
using LitJson;

public class TaskItem : ViewItem {

	public Text TextName;
	public Text TextMoney;
	public Text TextTimer;

	public Image ImgPross;
	public Text TextPross;

	public TaskHead [] Player;
	public GameObject Start;
	public GameObject StartFail;
	public GameObject StartSuccess;
    public GameObject StartLingQu;
    public GameObject BtnLingQu;

    
	/// <summary>
	/// Set by RefreshChildData. Onstart and Lingqu read it, so they depend on a refresh having run
	/// first.
	/// </summary>
	public TaskPanel.PHPTaskData data_;

	public override void OnReceived (bool isMine) {
	}

	/// <summary>
	/// Resets the countdown text before any GetTime coroutine writes to it.
	/// </summary>
	protected override void OnStart () {
		TextTimer.text = "00:00:00";
	}

	/// <summary>
	/// Handlers are attached with +=, so every extra call adds another subscription and another
	/// response per click.
	/// </summary>
	protected override void OnInit () {
		UGUIEventTriggerListener.Get(Start).onClick += (Onstart);
        UGUIEventTriggerListener.Get(BtnLingQu).onClick += (OnLingqu);
    }

	protected override void OnRemove () {
	}

	void Onstart(GameObject obj)
    {
        // rewardGain is in thousandths; for example, 1500 / 1000f formatted with "#0.00" gives
        // "1.50".
        AlwaySingle<NuiManager>.Instance.AddStaticPanel<TaskShow>().SetData((data_.rewardGain/1000f).ToString("#0.00"), data_.invitationCode.ToString());
    }

    protected override void RefreshChildData(object data) {
        // The cast throws if the scroll view passes anything other than PHPTaskData.
        data_ = (TaskPanel.PHPTaskData)data;
        string id = data_.roomId.ToString();
     // Drops the last digit of roomId to get the game key. For example, 152 gives "15". A
     // one-digit roomId such as 3 gives "", which matches no case.
     id= data_.roomId.ToString().Substring(0, data_.roomId.ToString().Length-1);
        // Any key not listed leaves TextName with the text it already had.
        switch (id)
        {
            case "1":
                TextName.text = "铃铛";
                break;
            case "2":
                TextName.text = "百人牛牛";
                break;
            case "3":
                TextName.text = "通比牛牛";
                break;
            case "4":
                TextName.text = "奔驰宝马";
                break;
            case "5":
                TextName.text = "捕鱼";
                break;
            case "6":
                TextName.text = "街机跑马";
                break;
            case "7":
                TextName.text = "摇一摇";
                break;
            case "8":
                TextName.text = "水果拉霸";
                break;
            case "9":
                TextName.text = "人鱼遗迹";
                break;
            case "10":
                TextName.text = "深海捕鱼";
                break;
            case "11":
                TextName.text = "欢乐至尊";
                break;
            case "12":
                TextName.text = "飞禽走兽";
                break;
            case "13":
                TextName.text = "龙虎大战";
                break;
            case "14":
                TextName.text = "欢乐30秒";
                break;
            case "15":
                TextName.text = "红黑大战";
                break;
            case "16":
                TextName.text = "炸金花";
                break;
            case "17":
                TextName.text = "斗地主";
                break;
            case "18":
                TextName.text = "血流成河";
                break;
            case "19":
                TextName.text = "经典牛牛";
                break;
            case "20":
                TextName.text = "水浒传";
                break;
            case "21":
                TextName.text = "糖果派对";
                break;
            case "22":
                TextName.text = "明牌牛牛";
                break;
            case "23":
                TextName.text = "百家乐";
                break;
            case "24":
                TextName.text = "抢庄牛牛";
                break;
            case "25":
                TextName.text = "红包大战";
                break;
            case "26":
                TextName.text = "二人麻将";
                break;
            case "27":
                TextName.text = "财神到";
                break;
            case "28":
                TextName.text = "跑得快";
                break;
            case "29":
                TextName.text = "黑桃21点";
                break;
            case "30":
                TextName.text = "德州扑克";
                break;
        }

        TextMoney.text =( data_.rewardGain/1000f).ToString("#0.00");
		
		// A null help_ means no helpers. TaskPanel stores null instead of an empty array.
		if(data_.help_ != null)
		{
			// Each helper fills a fifth of the bar; for example, 3 helpers give 0.6 and "3/5".
			ImgPross.fillAmount = 0.2f*data_.help_.Length;
			TextPross.text =data_.help_.Length.ToString()+"/5";
			
		// Assumes Player has at least help_.Length slots, which is five for a complete task.
		for(int i=0;i<data_.help_.Length;i++ )
		{

				Player[i].GetComponent<TaskHead>().SetPlayerdata(data_.help_[i].playerId.ToString(), data_.help_[i].headIcon,data_.help_[i].headFrame);

		}
			// With five helpers, receive and invalid choose the status. receive 0 with invalid 1
			// shows StartLingQu and a countdown. receive 0 with another invalid value shows
			// StartFail. Any other receive shows StartSuccess. Status objects are only switched on
			// here, never off.
			if(data_.help_.Length== 5)
			{
				if(data_.receive == 0)
				{
				
						if(data_.invalid == 1)
						{
							StartLingQu.SetActive(true);
                            // Counts down from TaskManager's current time to endTime. long.Parse
                            // throws if endTime is not a plain integer string.
                            StartCoroutine(GetTime(AlwaySingle<TaskManager>.Instance.GetCurrentTime(), long.Parse(data_.endTime)));
						}
						else
						{
							StartFail.SetActive(true);						
						}


				}
				else 
				{
					StartSuccess.SetActive(true);
				}
			}
			else
			{
				// With fewer than five helpers, invalid 0 shows StartFail at once; any other value
				// only runs the countdown.
				if(data_.invalid == 0)
				{
					StartFail.SetActive(true);
				}
				else
				{
					StartCoroutine(GetTime(AlwaySingle<TaskManager>.Instance.GetCurrentTime(), long.Parse(data_.endTime)));
				}
			}
		
		}
		else
		{
			// With no helpers and receive 0, invalid 1 only runs the countdown, while other values
			// show StartFail and still run it. With no helpers and any other receive value,
			// nothing is shown.
			if(data_.receive == 0)
			{
			
					if(data_.invalid == 1)
					{
                        StartCoroutine(GetTime(AlwaySingle<TaskManager>.Instance.GetCurrentTime(), long.Parse(data_.endTime)));

                    }
					else
					{
						StartFail.SetActive(true);
                        StartCoroutine(GetTime(AlwaySingle<TaskManager>.Instance.GetCurrentTime(), long.Parse(data_.endTime)));
                    }


			}
		}
    }

    /// <summary>
    /// 领取红包
    /// </summary>
    /// <param name="obj"></param>
	public	void OnLingqu(GameObject obj) {
		// Runs the draw request as a coroutine so the WWW download can be awaited without
		// blocking.
		StartCoroutine (Lingqu ());
	}
	IEnumerator  Lingqu()
	{
		// The second argument is passed straight to PhpUrl. uid and rid, which is the red-packet
		// id taken from red.id, are added before the URL is built.
		PhpUrl url_ = new PhpUrl(AppConfig.WebUrl + "/api/redpacket/draw", true);

		url_.AddParameter("uid", CommonManager.UserId.ToString());
		url_.AddParameter("rid",data_.id);
		string urlStr = url_.GetPhpUrl();
		
		WWW www = new WWW(urlStr);
		// Suspends the coroutine until the download finishes or fails. On failure only the error
		// is printed.
		yield return www;
		
		if (www.error != null)
		{
	
			print("php请求错误: 代码为" + www.error);
		}
		else
		{
			print("php请求成功" + www.text);
			
			
			// Any exception from parsing or from a missing key is caught and ignored, so the row
			// stays as it was.
			try
			{
				
				JsonData data = JsonMapper.ToObject(www.text); 
				// Code 200 shows the server message and removes the panel returned by
				// AddStaticPanel<TaskPanel>(). Code 300 only shows the message. Other codes do
				// nothing.
				if (data["code"].ToString() == "200")
				{
					UGUITool.ShowMessageLog (data ["msg"].ToString (),false);
					AlwaySingle<NuiManager>.Instance.AddStaticPanel<TaskPanel> ().RemoveStaticPanel (null, 0);
		
				}
				else if (data["code"].ToString() == "300")
				{
					UGUITool.ShowMessageLog (data ["msg"].ToString (),false);
				}
				
			}
			catch (System.Exception)
			{
				
			}
		}
	}
	/// <summary>
	/// Counts down EndTime minus StartTime, treated as milliseconds, and updates TextTimer once per
	/// second until it reaches zero.
	/// </summary>
	public IEnumerator GetTime( long StartTime,long EndTime)
	{
       
        long late_ = EndTime - StartTime;
        while (late_ > 0)
		{
            // Subtracts before displaying, so the first frame already shows one second less. For
            // example, 3,600,000 gives 3599 seconds and shows 00:59:59.
            late_ -= 1000;
            long totalmipiao_ = late_ / 1000;
            long s = totalmipiao_ % 60;  //确定秒值

            long totalminute_ = totalmipiao_ / 60;
            long m = totalminute_ % 60;  //确定分值
            long h = totalminute_ / 60;

            // "#00" pads to two digits; hours above 99 are shown in full, for example 120.
            TextTimer.text = h.ToString("#00") + ":" + m.ToString("#00") + ":" + s.ToString("#00");  //给Text赋值
            yield return new WaitForSeconds(1);   //1秒钟后再循环
        }
		// True after a countdown that started positive, or when start and end are equal. A start
		// already past EndTime skips both the loop and this block.
		if(late_ <= 0 && (late_ == 0 || EndTime > StartTime))
		{
            StartFail.SetActive(true);
            // Reloads the red-packet list through TaskPanel so the expired row is rebuilt from
            // fresh data.
            StartCoroutine(AlwaySingle<NuiManager>.Instance.AddStaticPanel<TaskPanel>().RedPacketsItems());
        }
	}
   
}
