/*
 * The red-packet task panel. OnStart wires the close, rule, help and refresh buttons and listens
 * for TaskManager's "BackPBTaskList" event, which OnRemove detaches. OnInit starts
 * RedPacketsItems, which calls the items API and turns each entry's red object and help array into
 * PHPTaskData. It orders the entries with Sort and hands them to the scroll view, whose rows
 * TaskItem renders. The event handler fills the same scroll view with PBTask entries from
 * TaskManager.
 */
using Assets.Loader.Scripts.UI;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Module.Common.Manager;
using Assets.Scripts.Module.Common.Ui.BaseScrollView;
using Assets.Scripts.Module.Task.Manager;
using Assets.Scripts.Module.Tool;
using LitJson;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Assets.Scripts.Manager;
using Assets.Scripts.Core.Common;

public class TaskPanel : NBasePanel
{
    /// <summary>
    /// A flat copy of one red-packet entry from the items API, read by TaskItem. endTime is later
    /// parsed with long.Parse and compared with TaskManager's current time.
    /// </summary>
    public class PHPTaskData{
        public string id;
        public int playerId;
        public int roomId;
        public string condition;
        public int totalChip;
        public int totalGain;
        public string startTime;
        public string endTime;
        public int rewardGain;
        public int invitationCode;
        public int receive;
        public int invalid;
        public Help[] help_;

    }
    /// <summary>
    /// One helper of a red packet. RedPacketsItems fills only playerId, playerName, headIcon and
    /// headFrame.
    /// </summary>
    public class Help
    {
        public string	id          ;
        public string	redPacketsId;
        public int playerId;
        public string	helpTime    ;
        public int	helpResult  ;
        public string playerName  ;
        public int headIcon		  ;
        public int 	headFrame	  ;

    }
    
    public GameObject TaskSelect;
	public GameObject TextNotTask;
	public GameObject BtnX;
	public GameObject Rule;
	public GameObject BtnHelp;
	public BaseScrollView TaskScrollView;
    

    protected override void OnStart ()
    {
		
		UGUIEventTriggerListener.Get (BtnX).onClick += (OnBtnX);
		UGUIEventTriggerListener.Get (Rule).onClick += (OPenTaskRule);
		UGUIEventTriggerListener.Get (BtnHelp).onClick += (OnHelp);
		UGUIEventTriggerListener.Get (TaskSelect).onClick += (OnTaskSelect);


        // The same handler is removed in OnRemove, so the listener is detached when the panel is
        // removed.
        AlwaySingle<TaskManager>.Instance.addEventListener("BackPBTaskList", BackPBTaskList, 0);
    }

    protected override void OnInit ()
    {
		// Fetches the red-packet list every time the panel initialises.
		StartCoroutine (RedPacketsItems());
		

        BaseNMaskCollider.IsColor = true;
        BaseNDoTween.StartScaleAnimaton();
    }

    protected override void OnRemove ()
    {
        AlwaySingle<TaskManager>.Instance.removeEventListener("BackPBTaskList", BackPBTaskList);
    }




    /// <summary>
    /// Reads TaskManager.TaskList.tasks. It shows TextNotTask when the list is null or empty and
    /// otherwise refreshes the scroll view with the PBTask array.
    /// </summary>
    private void BackPBTaskList(foundation.EventX obj)
    {
        PBTask[] tasks_ = AlwaySingle<TaskManager>.Instance.TaskList.tasks;
		TextNotTask.gameObject.SetActive (tasks_ == null || tasks_.Length == 0);
        
        if (tasks_ != null)
        {
             TaskScrollView.RefreshPrefabs(tasks_);
        }
    }

    private void OnBtnX(GameObject obj) {
        RemoveStaticPanel();
		
    }

	private void OPenTaskRule(GameObject obj) {
		
		UGUITool.ShowH5Panel(AppConfig.WebUrl + "/game/rule/hb.html");
		
	}

	private void OnHelp(GameObject obj) {
        AlwaySingle<TaskManager>.Instance.OpenTaskZhuLiPanel();
	}

	private void OnTaskSelect(GameObject obj) {

		// Throttles refreshes: a fetch starts only if more than 3 seconds of Time.time have passed
		// since the stored click. For example, with a stored 10.0, a click at 12.5 is refused and
		// one at 13.5 is allowed.
		if(PlayerPrefs.GetFloat("Task") + 3.0f < Time.time )  
		{
			
			StartCoroutine (RedPacketsItems());
	
		}
		else
		{
		   UGUITool.ShowMessageLog("操作频繁",false);
		}
		
		// Every click updates the stored time, refused or not, so repeated clicks keep extending
		// the wait.
		PlayerPrefs.SetFloat("Task", Time.time);
	}
	
	/// <summary>
	/// 获取红包列表
	/// </summary>
	/// <returns></returns>
	public IEnumerator RedPacketsItems ()
	{
		PhpUrl url_ = new PhpUrl(AppConfig.WebUrl + "/api/redpacket/items", true);
		
		url_.AddParameter("uid", CommonManager.UserId.ToString());
		
		string urlStr = url_.GetPhpUrl();
		
		WWW www = new WWW(urlStr);
		yield return www;
		
		// Network errors are only printed, and the current list stays on screen.
		if (www.error != null)
		{
	
			print("php请求错误: 代码为" + www.error);
		}
		else
		{
			// Any exception while parsing is swallowed and the list stays as it was. This includes
			// a missing key or a value that the int casts below cannot convert.
			try
			{
				
				JsonData data = JsonMapper.ToObject(www.text); 
					// Only code 200 is processed; any other code shows a message and changes
					// nothing.
					if (data["code"].ToString() == "200")
					{
						// An empty data array shows TextNotTask but does not clear rows already in
						// the scroll view.
						if(data["data"].Count == 0)
						{
							TextNotTask.SetActive(true);
						}
						else
						{
							List<PHPTaskData> itemData_List = new List<PHPTaskData>();
							for(int i = 0;i<data ["data"].Count; i++)
							{
								PHPTaskData itemData_=new PHPTaskData();
								itemData_.id = data ["data"] [i] ["red"]["id"].ToString();
								itemData_.playerId = (int)data ["data"] [i] ["red"]["playerId"];
								itemData_.roomId = (int)data ["data"] [i] ["red"]["roomId"];
								// condition is filled from the roomId key, the same key as the
								// line above.
								itemData_.condition = data ["data"] [i] ["red"]["roomId"].ToString();
								itemData_.totalChip = (int)data ["data"] [i] ["red"]["totalChip"];
								itemData_.totalGain = (int)data ["data"] [i] ["red"]["totalGain"];
								itemData_.startTime = data ["data"] [i] ["red"]["startTime"].ToString();
								itemData_.endTime = data ["data"] [i] ["red"]["endTime"].ToString();
								itemData_.rewardGain = (int)data ["data"] [i] ["red"]["rewardGain"];
								itemData_.invitationCode = (int)data ["data"] [i] ["red"]["invitationCode"];
								itemData_.receive = (int)data ["data"] [i] ["red"]["receive"];
								itemData_.invalid = (int)data ["data"] [i] ["red"]["invalid"];
                                // An empty help array is stored as null, which TaskItem treats as
                                // no helpers.
                                if (data["data"][i]["help"].Count != 0)
                                {
                                    Help[] help_ = new Help[data["data"][i]["help"].Count];
                                    for (int j = 0; j < data["data"][i]["help"].Count; j++)
                                    {
                                        Help l_help =new Help();
                                        l_help.playerId = (int)data["data"][i]["help"][j]["playerId"];
                                        l_help.playerName = data["data"][i]["help"][j]["playerName"].ToString();
                                        l_help.headIcon = (int)data["data"][i]["help"][j]["headIcon"];
                                        l_help.headFrame = (int)data["data"][i]["help"][j]["headFrame"];

                                        help_[j] = l_help;
                                    }
                                    itemData_.help_ = help_;
                                }
                                else
                                {
                                    itemData_.help_ = null;
                                }
                                
                                itemData_List.Add(itemData_);
							}
                            // The rows appear in the order produced by Sort.
                            TaskScrollView.RefreshPrefabs(Sort(itemData_List));
						}
						
			
					}
					else
					{
					UGUITool.ShowMessageLog("数据异常",false);
					}
				   
			}
			catch (System.Exception)
			{
				
			}
		}
		
	}

    /// <summary>
    /// Reorders the list in four passes. It sorts by endTime with the latest first, moves receive 1
    /// entries back, moves invalid 0 entries back, then pulls entries with five helpers, receive 0
    /// and invalid 1 to the front. For example, A(end 100), B(end 200, received) and C(end 150,
    /// five helpers) become B,C,A, then C,A,B, and stay C,A,B.
    /// </summary>
    public List<PHPTaskData> Sort(List<PHPTaskData> itemData_)
    {
        // Only used in the endTime comparison, where it cancels out. Comparing now minus end_i
        // with now minus end_j is the same as comparing end_j with end_i.
        var currTime_ = AlwaySingle<TaskManager>.Instance.GetCurrentTime();
        //按红包剩余时间正排 无限大的在后面
        for (int i = 0; i < itemData_.Count; i++)
        {
            for (int j = i + 1; j < itemData_.Count; j++)
            {
                // Swaps when end_i is earlier than end_j, so after this pass endTime runs from
                // latest to earliest. long.Parse throws on a non-numeric endTime.
                if (currTime_ - long.Parse(itemData_[i].endTime) > currTime_ - long.Parse(itemData_[j].endTime))
                {
                    var tmp_ = itemData_[i];
                    itemData_[i] = itemData_[j];
                    itemData_[j] = tmp_;
                }
            }
        }
        //领取的排后面
            for (int i = 0; i < itemData_.Count; i++)
            {
                for (int j = i + 1; j < itemData_.Count; j++)
                {
                    // While the entry at i has receive 1, it is swapped with each later entry. By
                    // the end of the pass, every receive 1 entry sits after every other entry.
                    if (itemData_[i].receive == 1)
                    {
                        var tmp_ = itemData_[i];
                        itemData_[i] = itemData_[j];
                        itemData_[j] = tmp_;
                    }
                }
            }
            //已结束的排后
            for (int i = 0; i < itemData_.Count; i++)
            {
                for (int j = i + 1; j < itemData_.Count; j++)
                {
                    // Applies the same partition to invalid 0. Those entries end after all others,
                    // which can break up the grouping from the previous pass.
                    if (itemData_[i].invalid == 0)
                    {
                        var tmp_ = itemData_[i];
                        itemData_[i] = itemData_[j];
                        itemData_[j] = tmp_;
                    }
                }
            }
            //已完成的排前面
            for (int i = itemData_.Count - 1; i >= 0; i--)
            {
                for (int j = i - 1; j >= 0; j--)
                {
                    if (itemData_[i].help_ != null)
                    {
                        // Runs back to front and pulls every entry with five helpers, receive 0
                        // and invalid 1 ahead of all others. Only this last grouping is certain to
                        // hold in the result.
                        if (itemData_[i].help_.Length == 5 && itemData_[i].receive == 0 && itemData_[i].invalid ==1)
                        {
                            var tmp_ = itemData_[i];
                            itemData_[i] = itemData_[j];
                            itemData_[j] = tmp_;
                        }
                    }
                    
                }
            }
        GameDebug.LogGreen(itemData_.Count);
        // Returns the list that was passed in, now reordered in place.
        return itemData_;
    }

}
