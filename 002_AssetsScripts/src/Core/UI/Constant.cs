/*
 * Holds the string paths shared by the UI code. These cover scene objects such as the canvas root
 * panel, and locations of modules, data files and common parts.
 */
namespace Assets.Scripts.Core.UI
{
    public class Constant
    {
        public const string UiRootCamera = "Canvas/RootPanel";//canvas路径
        public const string UiLastPanel = "Canvas/LastPanel";
        public const string UiCamera = "UI_Root/Camera/Parent";
        public const string UiRoot = "Demo/Demo3/Canvas"; //prefab路径
        /// <summary>
        /// This is a bare object name, unlike the slash-separated paths around it.
        /// </summary>
        public const string Panel = "RootPanel";
        public const string Module = "Common/Module/";
        public const string XmlPath = "Data/"; //配置路径
        public const string MaskCollider = "Common/Module/Common/Common/MaskCollider";
        public const string RectTransfrom = "Common/Module/Demo/Demo/RectTransfrom";
        public const string CommonText = "Module/Common/Parts/CommonText";
        public const string CommonButton = "Module/Common/Parts/CommonButton";
        public const string CommonCopy = "Module/Common/Parts/CommonCopy";
        public const string CommonPanel = "Module/Common/Parts/CommonPanel";
        public const string CommonBigPanel = "Module/Common/Parts/CommonBigPanel";
    }
}
