/*
 * Plain data holder for the start-binding payload, with the same user, invite code, first id and
 * time fields as the query payload.
 */
using Assets.Loader.Scripts.Logic;
using Assets.Scripts.Core.Loader.Scriptes.Logic;
using Assets.Scripts.Core.UI;
using LitJson;

namespace Assets.Scripts.Module.Share.Mananger
{
    /// <summary>
    /// 开始绑定数据
    /// </summary>
    public class PhpStartBindingData
    {
        public int uid;

        public string invite_code;

        public int firstid;

        public int uptime;
    }
}
