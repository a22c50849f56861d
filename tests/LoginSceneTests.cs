using Assets.Scripts.Module.Login.Ui;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class LoginSceneTests
    {
        [Fact]
        public void LoginSceneOpensLoginPanelAndFastLoginRecordsTheDeviceAccount()
        {
            Harness.Boot("Login");
            Harness.RunUntil(() => Harness.Component<LoginPanel>() != null, 5, "LoginPanel");
            Harness.Run(0.5f);
            Assert.Equal("", PlayerPrefs.GetString("UserAccountData"));
            Harness.Do("click LoginPanel/fastLoginButton");
            Assert.Contains(Assets.Scripts.Manager.AppConfig.device, PlayerPrefs.GetString("UserAccountData"));
        }
    }
}
