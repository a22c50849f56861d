/*
 * A singleton whose Init and OnReset hooks are both empty, so it holds no state and does no work.
 */
using Assets.Scripts.Core.UI;


namespace Assets.Scripts.Module.UserInfo.Manager
{
    public class UserInfoManager : AlwaySingle<UserInfoManager>
    {

        protected override void Init()
        {
            
        }

        protected override void OnReset()
        {
        }

    }
}
