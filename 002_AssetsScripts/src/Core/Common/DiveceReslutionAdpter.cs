/*
 * Sets a UI CanvasScaler's scale factor from the screen width, and separately sorts the current
 * screen into a device category. On Awake it takes the CanvasScaler on the same object and applies
 * the width-based scale only when Scene is FishingGame. CheckReslution is static, reads Screen
 * directly and needs no instance.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Core.Common {
	/// <summary>
	/// 解决屏幕适配用于
	/// </summary>
	public class DiveceReslutionAdpter : MonoBehaviour {

		public enum WitchScene {
			Login,
			Hall,
			FishingGame
		}

		public enum ReslutionType {
			Normal,
			FullscreenPhone,
			TabletDevice,
			IphoneX
		}

		public CanvasScaler canVas;
		public float ResolutionScal = 1;
		public WitchScene Scene = new WitchScene();

		private void Awake() {
			try {
				canVas = this.GetComponent<CanvasScaler>();
			}
			catch (System.Exception ex) {
				Debug.Log("找不到画布");
				return;
			}
			// Login and Hall fall through to default, so their canvas keeps whatever scaling it
			// already has.
			switch(Scene) {
				case WitchScene.FishingGame:
					FishAdaptation();
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// Exact iPhone X, XS Max and XR sizes are matched in both orientations first; every other
		/// screen is bucketed by width divided by height.
		/// </summary>
		public static ReslutionType CheckReslution() {
			float width = Screen.width;
			float height = Screen.height;
			// 2436 x 1125 （iPhone X / XS）
			// 2688 x 1242 (iphoneXSMax)
			// 1792 x 828 (iphoneXR)
			if (width == 2436 && height == 1125 || width == 1125 && height == 2436) {
				return ReslutionType.IphoneX;
			} else if (width == 2688 && height == 1242 || width == 1242 && height == 2688) {
				return ReslutionType.IphoneX;
			} else if(width == 1792 && height == 828 || width == 828 && height == 1792) {
				return ReslutionType.IphoneX;
			} else if (width / height >= 2) {
				return ReslutionType.FullscreenPhone;
			} else if (width / height < 1.5) {
				return ReslutionType.TabletDevice;
			} else {
				return ReslutionType.Normal;
			}
		}

		/// <summary>
		/// 捕鱼比例适配
		/// </summary>
		private void FishAdaptation() {
			var normalRatio = 1280f;
			var currentRatio = Screen.width;
			GameDebug.LogYellow("正常比是：" + normalRatio + ",当前比：" + currentRatio + "，相机缩放" + (currentRatio * ResolutionScal/normalRatio));
			// With a screen 1920 wide and ResolutionScal 1, this gives 1920 * 1 / 1280 = 1.5.
			canVas.scaleFactor = (currentRatio * ResolutionScal / normalRatio);
		}
        
	}
}
