/*
 * Shows one player's dissolve-request status: SetPlayState stores the raw state number, casts it
 * to PlayDissMissStates, and swaps the background sprite and label text to match.
 */
using Assets.Scripts.Core.UI;
using Assets.Scripts.Manager.Audio;
using Assets.Scripts.Module.Common.Ui.Tool;
using Assets.Scripts.Module.Tool;
using Assets.Scripts.Module.ZhanJi.Ui;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Module.ZhanJi.Ui
{
    /// <summary>
    ///  申请解散状态
    /// </summary>
    /// 
    public class PlayInfoDisMissSet : playInfoSet
    {

        public int UsesrID;

        public Image StateBg;

        public Text text;

        public int state;


        public enum PlayDissMissStates
        {
            RequestWho,
            RequestWait,
            GsWaitAgree
        }


        /// <summary>
        /// Values 0, 1 and 2 map to RequestWho, RequestWait and GsWaitAgree in declaration order.
        /// Any other number is still stored in state but matches no case, so the sprite and text
        /// keep whatever they showed before.
        /// </summary>
        public void SetPlayState(int states)
        {
            this.state = states;
            PlayDissMissStates State = (PlayDissMissStates)states;

            switch (State)
            {
                //申请解散
                case PlayDissMissStates.RequestWho:

                    this.StateBg.sprite = ResourceManager.LoadABSprite("Common/hong");
                    this.text.text = "申请解散";

                    break;

                //等待中
                case PlayDissMissStates.RequestWait:

                    this.StateBg.sprite = ResourceManager.LoadABSprite("Common/huang");
                    this.text.text = "等待中";

                    break;

                //同意
                case PlayDissMissStates.GsWaitAgree:

                    this.StateBg.sprite = ResourceManager.LoadABSprite("Common/lv");
                    this.text.text = "同意";

                    break;
            }

        }


    }
}
