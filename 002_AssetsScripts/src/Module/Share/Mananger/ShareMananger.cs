/*
 * Registers the share module's four panels, opens or swaps them on request, builds the two-entry
 * left menu, and sends WeChat shares. The GoTo methods open a panel as a static panel on the
 * Common layer. The Change methods attach one as a sibling of the SharePanel that is already open.
 * WeiXinListener and RemoveListener add and remove the same three handlers. A completed share is
 * reported to the activity API, and that reply decides whether a success toast appears.
 */
using Assets.Scripts.Core.Common;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Module.Share.Ui;
using Assets.Scripts.Module.Tool;
using Assets.Scripts.Module.WeiXin;
using Assets.Scripts.Manager;
using LitJson;

namespace Assets.Scripts.Module.Share.Mananger
{
	public class ShareMananger : AlwaySingle<ShareMananger>
	{
		/// <summary>
		/// 微信
		/// </summary>
		public PhpLoader<ZhuanPanList_<string>> PhpLoaderWeiXin;

		/// <summary>
		/// 重启
		/// </summary>
		public override void Restart()
		{
			base.Restart();
			// Each panel type is mapped to its resource path under Module/Share; the open methods
			// below refer to panels by these same types.
			NuiManager.Instance.RegisterPanel<SharePanel>(typeof(SharePanel), "Module/Share/SharePanel",
				null);
			NuiManager.Instance.RegisterPanel<Share_YQPanel2>(typeof(Share_YQPanel2), "Module/Share/Share_YQPanel2",
				null);
			NuiManager.Instance.RegisterPanel<Share_FXPanel>(typeof(Share_FXPanel), "Module/Share/Share_FXPanel",
				null);
			NuiManager.Instance.RegisterPanel<ShareSubPanel>(typeof(ShareSubPanel), "Module/Share/ShareSubPanel",
				null);
		}

		/// <summary>
		/// 去到邀请有礼
		/// </summary>
		public void GoToYaoQingYouLi()
		{
			// Opens the invite panel at offset 0,0; ChangeYaoQIngYouLi shows the same panel type
			// as a sibling instead.
			NuiManager.Instance.AddStaticPanel<Share_FXPanel>(typeof(Share_FXPanel), UILayerType.Common, 0, 0);
		}

		/// <summary>
		/// 切换有请有礼
		/// </summary>
		public void ChangeYaoQIngYouLi()
		{
			// SharePanel must already be open as a static panel. The invite-code panel that
			// GoToYaoQingYouLi opens is attached as its sibling.
			var panel = NuiManager.Instance.GetStaticPanel<SharePanel>(typeof(SharePanel), UILayerType.Common);
			NuiManager.Instance.AddSiblingPanel<Share_FXPanel>(typeof(Share_FXPanel), panel,
				UILayerType.Common);
		}

		/// <summary>
		/// 去到分享
		/// </summary>
		public void GoToShare()
		{
			NuiManager.Instance.AddStaticPanel<Share_YQPanel2>(typeof(Share_YQPanel2), UILayerType.Common, 0, 0);
		}

		/// <summary>
		/// 切换分享
		/// </summary>
		public void ChangeShare()
		{
			// Same lookup as ChangeYaoQIngYouLi, but attaches the share panel.
			var panel = NuiManager.Instance.GetStaticPanel<SharePanel>(typeof(SharePanel), UILayerType.Common);
			NuiManager.Instance.AddSiblingPanel<Share_YQPanel2>(typeof(Share_YQPanel2), panel, UILayerType.Common,
				null);
		}
		
		/// <summary>
		/// 去到设置子界面
		/// </summary>
		public void GoToShareSubPanel()
		{
			// Opens the sub panel on its own as a static panel, with no sibling lookup.
			NuiManager.Instance.AddStaticPanel<ShareSubPanel>(typeof(ShareSubPanel), UILayerType.Common, 0, 0);
		}
        
		/// <summary>
		/// 获取左边选项
		/// </summary>
		/// <param name="openIndex"></param>
		public System.Collections.Generic.List<ShareLeftItemData> GetShareItemDataDataList(int openIndex)
		{
			// openIndex chooses the open entry: 0 opens the invite entry, 1 the share entry, and
			// any other value leaves both closed.
			var shareLeftItemData1 = new ShareLeftItemData();
			shareLeftItemData1.IsOpen = openIndex == 0;
			shareLeftItemData1.Type = ShareLeftItemEnum.YaoQingYouLi;
			shareLeftItemData1.TextString = "邀请有礼";
            
			var shareLeftItemData2 = new ShareLeftItemData();
			shareLeftItemData2.IsOpen = openIndex == 1;
			shareLeftItemData2.Type = ShareLeftItemEnum.Share;
			shareLeftItemData2.TextString = "分享好礼";
            
			// Invite comes first and share second, so list position matches openIndex. For
			// example, openIndex 1 yields [YaoQingYouLi closed, Share open].
			var leftList = new System.Collections.Generic.List<ShareLeftItemData>();
			leftList.Add(shareLeftItemData1);
			leftList.Add(shareLeftItemData2);
			return leftList;
		}

		/// <summary>
		/// 分享朋友圈
		/// </summary>
		public void SharePyq()
		{
			// Moments share uses the same sentence as both title and description, along with the
			// configured share link and icon.
			WeiXinMananger.Instance.Btn_WeChatMoments("最正宗的荆州晃晃麻将，百万牌友的共同选择，快来和我一起玩吧！",
				"最正宗的荆州晃晃麻将，百万牌友的共同选择，快来和我一起玩吧！",
				AppConfig.ShareUrl, AppConfig.IconImgUrl, 3);
		}

		/// <summary>
		/// 分享好友
		/// </summary>
		public void ShareHqy()
		{
			// Friend share uses a short title and the same description as the Moments share.
			WeiXinMananger.Instance.Btn_WeChat("大楚晃晃", "最正宗的荆州晃晃麻将，百万牌友的共同选择，快来和我一起玩吧！",
				AppConfig.ShareUrl, AppConfig.IconImgUrl, 3);
		}

		/// <summary>
		/// 初始化
		/// </summary>
		protected override void Init()
		{
		}
        
		/// <summary>
		/// 监听
		/// </summary>
		public void WeiXinListener()
		{
			// 分享成功
			WeiXinMananger.Instance.OnCompleted += InstanceOnOnCompleted;
			// 取消分享
			WeiXinMananger.Instance.OnCanel += InstanceOnOnCanel;
			// 分享失败
			WeiXinMananger.Instance.OnError += InstanceOnOnError;
		}
        
		/// <summary>
		/// 移除
		/// </summary>
		public void RemoveListener()
		{
			// Removes exactly the handlers WeiXinListener added. Subscribing twice without removal
			// would run each handler twice per event.
			WeiXinMananger.Instance.OnCompleted -= InstanceOnOnCompleted;
			// 取消分享
			WeiXinMananger.Instance.OnCanel -= InstanceOnOnCanel;
			// 分享失败
			WeiXinMananger.Instance.OnError -= InstanceOnOnError;
		}
        
		/// <summary>
		/// 分享成功
		/// </summary>
		private void InstanceOnOnCompleted()
		{
			// Reports the completed share to the activity endpoint; no parameters are added.
			var url = AppConfig.WebUrl + "/api/Activity/wxShare";
			var phpUrl = new PhpUrl(url);
			url = phpUrl.GetPhpUrl();
			// Logs the final request URL.
			UnityEngine.MonoBehaviour.print(url);
			PhpLoaderWeiXin = new PhpLoader<ZhuanPanList_<string>>(url,
			() =>
			{
				// A toast appears only for code 201 with this exact thank-you message; any other
				// reply stays silent.
				if(PhpLoaderWeiXin.PhpLoaderData.code == 201 && PhpLoaderWeiXin.PhpLoaderData.msg == "感谢分享!")
				{
					UGUITool.ShowSingleMessage("分享成功!");
				}
			}, true, false,
			() =>
			{
				// The failure and third callbacks only write log markers; the player sees no
				// message.
				UnityEngine.MonoBehaviour.print("=-=1");
			},
			() =>
			{
				UnityEngine.MonoBehaviour.print("=-=2");
			});
			PhpLoaderWeiXin.SendPhpUrl();
		}
        
		/// <summary>
		/// 取消分享
		/// </summary>
		private void InstanceOnOnCanel()
		{
			// The cancel and error events show only a toast and send no request.
			UGUITool.ShowSingleMessage("分享取消");
		}

		/// <summary>
		/// 分享失败
		/// </summary>
		private void InstanceOnOnError()
		{
			UGUITool.ShowSingleMessage("分享失败");
		}
        
		/// <summary>
		/// 重新设置
		/// </summary>
		protected override void OnReset()
		{
		}
	}
}
