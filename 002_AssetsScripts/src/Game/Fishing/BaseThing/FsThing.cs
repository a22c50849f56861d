/*
 * Base for collidable game objects: on every physics step that a trigger collider stays
 * overlapping, the contact is handed to the subclass's FsSendMessage.
 */
using UnityEngine;

namespace Assets.Scripts.Game.Fishing.BaseThing
{
    /// <summary>
    /// 物体唯一的父类
    /// </summary>
    public abstract class FsThing : MonoBehaviour
    {
        public string ObjectName;
        void OnTriggerStay2D(Collider2D other)
        {
            FsSendMessage(other);
        }

        void FixedUpdate()
        {
        }

        /// <summary>
        /// 发送碰撞信息
        /// </summary>
        /// <param name="other"></param>
        protected abstract void FsSendMessage(Collider2D other);
    }
}
