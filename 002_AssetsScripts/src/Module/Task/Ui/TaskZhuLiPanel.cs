/*
 * Panel where the user enters a friend's code and sends it to a web endpoint. Clicking BtnStart
 * starts a coroutine that builds a GET URL from the user id and the entered text, waits for the
 * request, and shows the msg field of the JSON reply. The panel closes only when the reply's code
 * field reads 200; on a network error a failure message is shown and the panel stays open.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using DG.Tweening;
using Assets.Scripts.Module.Common;
using Assets.Scripts.Core.UI;
using Assets.Loader.Scripts.UI;
using Assets.Scripts.Core.Common;
using Assets.Scripts.Manager;
using Assets.Scripts.Module.Common.Manager;
using Assets.Scripts.Module.Tool;
using System;
using LitJson;

namespace Assets.Scripts.Module.Task.Ui
{
    public class TaskZhuLiPanel : NBasePanel
    {
        public GameObject BtnX;
        public GameObject BtnStart;
        public InputField FriendInputField;
        protected override void OnStart()
        {
            UGUIEventTriggerListener.Get(BtnX).onClick += OnBtnX;
            UGUIEventTriggerListener.Get(BtnStart).onClick += OnBtnStart;
        }

        protected override void OnInit()
        {
            BaseNMaskCollider.IsColor = true;
            BaseNDoTween.StartScaleAnimaton();
        }

        protected override void OnRemove()
        {
        }

        void OnBtnX(GameObject obj)
        {
          RemoveStaticPanel();
        }
        void OnBtnStart(GameObject obj)
        {
            // Every click starts a new coroutine, so repeated clicks send repeated requests.
            StartCoroutine(RedPacketsHelp());
        }



        IEnumerator RedPacketsHelp()
        {
            PhpUrl phpUrl = new PhpUrl(AppConfig.WebUrl + "/api/redpacket/help", true);
            phpUrl.AddParameter("uid", CommonManager.UserId.ToString());
            // The input text is added as typed, including when it is empty.
            phpUrl.AddParameter("code", FriendInputField.text);
            string url = phpUrl.GetPhpUrl();
            WWW www = new WWW(url);
            // Yielding the WWW suspends the coroutine until the request finishes or fails.
            yield return www;
            if (www.error != null)
            {
                UGUITool.ShowMessageLog("php返回失败", false);
            }
            else
            {
                print("php返回成功"+ www.text);
                // A reply that is not JSON, or lacks msg or code, throws inside this block and is
                // dropped by the empty catch, so the panel stays open.
                try
                {
                    JsonData jsonData = LitJson.JsonMapper.ToObject(www.text);
                    UGUITool.ShowMessageLog(jsonData["msg"].ToString(),false);
                    // The code is compared as text, so both a JSON number 200 and the string "200"
                    // close the panel.
                    if (jsonData["code"].ToString() == "200")
                    {
                        RemoveStaticPanel();
                    }
                }
                catch (Exception)
                {
                    
                } 
                
            }
        }
    }
    
}
