/*
 * DOTween helpers that move a tile along a straight line with optional spin, or rotate it to a
 * target angle.
 */
using Assets.Scripts.Module.Hall.Ui;
using DG.Tweening;
using System;
using UnityEngine;

namespace Assets.Scripts.Module.Tool.iOSTool
{
    public class MahjongMovement : MonoBehaviour
    {
        /// <summary>
        /// Hold the callbacks from the latest JustMove call; each call overwrites them.
        /// </summary>
        static Action m_StartAction, m_EndAction;
        public static void JustMove(GameObject obj,Vector3 StartPos,Vector3 EndPos,float time,int rotateSpeed, Action StartFun = null, Action EndFun = null)
        {
            m_StartAction = StartFun;
            m_EndAction = EndFun;

            // The getter always returns StartPos, so DOTween reads it as the starting value, and
            // the setter writes each step to the world position.
            var Tween=DOTween.To(() => StartPos, 
                        r => obj.transform.position = r, 
                        EndPos, time);
            Tween.onComplete = () => { if(EndFun!=null) EndFun(); };

            // With a nonzero speed, each update spins the object around Y by deltaTime times speed
            // degrees, so 360 gives about one turn per second.
            if(rotateSpeed!=0)
                Tween.OnUpdate(() => UpdateTween(obj, rotateSpeed));
        }

        /// <summary>
        /// 麻将翻倒效果
        /// </summary>
        public static void HandFlop(Transform obj,Vector3 angle,float time,bool IsZero=false)
        {
            // IsZero first resets the local rotation, so the tween starts from zero and not from
            // the current angle.
            if (IsZero)
                obj.transform.localRotation = Quaternion.Euler(Vector3.zero);

            obj.DOLocalRotate(angle, time);   
        }

        #region 测试
        static void UpdateTween(GameObject m_obj, int speed)
        {
            m_obj.transform.Rotate(new Vector3(0, Time.deltaTime * speed, 0));
        }

        /// <summary>
        /// 缓动移动开始时触发的方法
        /// </summary>
        static void TweenStartFun()
        {
            // Runs the stored start callback only when one is set.
            if (m_StartAction != null)
                m_StartAction();
        }
        /// <summary>
        /// 缓动移动结束时触发的方法
        /// </summary>
        static void TweenEndFun()
        {
            if (m_EndAction != null)
                m_EndAction();
        }
        #endregion
    }

}
