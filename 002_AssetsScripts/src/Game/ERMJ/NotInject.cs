using System;

namespace Assets.Scripts.Game.ERMJ
{
    /// <summary>
    /// 标记不由 UIBase.AutoInject 按同名子物体注入的字段
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class NotInject : Attribute
    {
    }
}
