/*
 * Shows progress on three layout objects by switching their children on and off when the
 * TGLogicMananger singleton raises "SetNextTgNumberWall". The listener is added in Awake and
 * removed in OnDestroy, so a destroyed object stops receiving the event. Each event's data is cast
 * to SetNextTgNumberData, and its Type decides which layout follows Now while the other two are
 * set to 15 or 0.
 */
using Assets.Scripts.Core.UI;
using Assets.Scripts.Game.TGPD.Mananger;
using foundation;
using System;
using UnityEngine;

namespace Assets.Scripts.Game.TGPD.View
{
    public class TGNext : MonoBehaviour
    {
        public GameObject TgRightLayout;
        public GameObject TgDownLayout;
        public GameObject TgLeftLayout;

        public void Awake()
        {
            GameSingle<TGLogicMananger>.Instance.
                addEventListener("SetNextTgNumberWall", SetNextTgNumber);
        }

        private void Start()
        {

        }

        public void OnDestroy()
        {
            GameSingle<TGLogicMananger>.Instance.
                removeEventListener("SetNextTgNumberWall", SetNextTgNumber);
        }

        /// <summary>
        /// The cast assumes mData is a SetNextTgNumberData, and any other payload type throws
        /// InvalidCastException here.
        /// </summary>
        private void SetNextTgNumber(EventX obj)
        {
            SetNextTgNumberData data = (SetNextTgNumberData)obj.mData;
            SetTgNextCount(data);
        }

        /// <summary>
        /// 设置各层进度数字的显示状态
        /// </summary>
        /// <param name="data"></param>
        public void SetTgNextCount(SetNextTgNumberData data)
        {
            int type = data.Type;
            // Layouts fill in the order right, left, down: 102 fixes right at 15, and 103 fixes
            // right and left at 15, while the current layout takes Now; any other type passes 0 to
            // all three.
            switch (type)
            {
                case 101:
                    {
                        SetLayoutCount(TgRightLayout, data.Now);
                        SetLayoutCount(TgLeftLayout, 0);
                        SetLayoutCount(TgDownLayout, 0);
                    }
                    break;
                case 102:
                    {
                        SetLayoutCount(TgRightLayout, 15);
                        SetLayoutCount(TgLeftLayout, data.Now);
                        SetLayoutCount(TgDownLayout, 0);
                    }
                    break;
                case 103:
                    {
                        SetLayoutCount(TgRightLayout, 15);
                        SetLayoutCount(TgLeftLayout, 15);
                        SetLayoutCount(TgDownLayout, data.Now);
                    }
                    break;
                default:
                    {
                        SetLayoutCount(TgRightLayout, 0);
                        SetLayoutCount(TgLeftLayout, 0);
                        SetLayoutCount(TgDownLayout, 0);
                    }
                    break;
            }
        }

        /// <summary>
        /// Child i gets true when i &gt;= count, so count is how many leading children get false;
        /// with count 3 and five children, children 0-2 get false and 3-4 get true, while a count
        /// of 0 gives true to all.
        /// </summary>
        private void SetLayoutCount(GameObject child, int count)
        {
            for (int i = 0; i < child.transform.childCount; i++)
            {
                bool isActive = i >= count;
                child.transform.GetChild(i).setActive(isActive);
            }
        }
    }
}
