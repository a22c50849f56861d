using UnityEngine.UI;
using Xunit;

namespace Tests
{
    public class LauncherTests
    {
        [Fact]
        public void LauncherWithNoServerShowsTheQuitRetryDialog()
        {
            Harness.Boot("Main");
            Harness.RunUntil(() =>
            {
                var text = Harness.Find("Canvas/MessagePanel/BgText/Text");
                return text != null && text.GetComponent<Text>().text.Contains("预服务器链接失败");
            }, 15, "the config failure dialog");
            Assert.NotNull(Harness.Find("Canvas/MessagePanel/Grid/RightX"));
            Assert.NotNull(Harness.Find("Canvas/MessagePanel/Grid/LeftOk"));
        }
    }
}
