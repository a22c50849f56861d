/*
 * Holds the Chinese message texts that the loader puts into thrown exceptions and error arguments.
 */
namespace Assets.Loader.Scripts.Constant
{
    public class ErrorConst
    {
        /// <summary>
        /// 目标目录不存在
        /// </summary>
        public const string CatalogNon = "目标目录不存在";
        /// <summary>
        /// 资源包目录不存在或者目录无文件
        /// </summary>
        public const string CatalogNonFile = "资源包目录不存在或者目录无文件";
        /// <summary>
        /// 服务器根目录寻找失败
        /// </summary>
        public const string ServerCatalogNon = "服务器根目录寻找失败";
        /// <summary>
        /// Thrown by both manifest parsers when the XML has no Assets root.
        /// </summary>
        public const string XmlLoadFail = "XML文件读取失败";
        public const string XmlMd5Fail = "XML文件MD5属性位找到";
        public const string WError = "WWW数据错误，无法获取资源";
        public const string BundlesLoaderNon = "资源加载未完成";
    }
}
