/*
 * Works out which asset bundles a remote manifest lists that a local manifest does not. FetchName
 * parses each XML text and collects the Name attribute of every child under the Assets root.
 * FetchAssets returns the remote names minus the local ones, and the minus operator is shorthand
 * for the same call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace Assets.Loader.Scripts.Constant
{
    public class AssetUtil
    {
        public string Xml;

        public AssetUtil(string xml)
        {
            Xml = xml;
        }

        /// <summary>
        /// remote - local gives the names present only in remote; for example, remote {a,b,c} minus
        /// local {b} yields {a,c}.
        /// </summary>
        public static string[] operator -(AssetUtil remote, AssetUtil local)
        {
            return FetchAssets(remote.Xml, local.Xml);
        }

        /// <summary>
        /// 将AB包解析为名字
        /// </summary>
        /// <param name="remote"></param>
        /// <param name="local"></param>
        /// <returns></returns>
        public static string[] FetchAssets(string remote, string local)
        {
            var remoteList = FetchName(remote);
            var localList = FetchName(local);
            // Except compares names case-sensitively and also drops duplicate names from the
            // result.
            return remoteList.Except(localList).ToArray();
        }

        private static IEnumerable<string> FetchName(string xmlText)
        {
            var listBundle = new List<string>();
            var document = new XmlDocument();
            document.LoadXml(xmlText);
            // The root element must be named Assets; otherwise XmlLoadFail is thrown.
            var rootxe = document.SelectSingleNode(PackUtils.RootName);
            if (rootxe == null)
            {
                throw new Exception(ErrorConst.XmlLoadFail);
            }
            // Cast throws if the root holds a child that is not an element, such as a comment. An
            // element without a Name attribute contributes an empty string.
            var linq = rootxe.ChildNodes.Cast<XmlElement>().Select(xe => xe.GetAttribute(PackUtils.FileName));
            foreach (string s in linq)
            {
                listBundle.Add(s);
            }
            return listBundle;
        }
    }
}
