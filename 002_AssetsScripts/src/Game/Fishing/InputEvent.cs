/*
 * An EventX subclass for input; InputClickEvent is its event-type string, and the constructor
 * passes type, data and bubbles to the base.
 */
using foundation;
using UnityEngine;

namespace Assets.Scripts.Game.Fishing
{
    class InputEvent : EventX
    {

        public const string InputClickEvent = "InputClickEvent";
        //通过构造函数赋值 初始化

        // type 为事件类型   data 自身带有的数据 
        public InputEvent(string type, object data = null, bool bubbles = false) : base(type, data, bubbles)
        {

        }
    }
}
