/*
 * Loads Unity assets from asset bundle files and keeps each loaded bundle in a static cache keyed
 * by its lowercase bundle name; it also has small helpers for text output, MD5 hashing and debug
 * logging. Each typed loader splits a slash path into a bundle path and an asset name with
 * GetAssetBundlePath, gets the bundle through LoadAssetBundle, then asks that bundle for one
 * asset. On its first call, LoadAssetBundle loads the manifest bundle and keeps it for every later
 * call. It uses that manifest to load and cache a bundle's dependencies before the bundle itself.
 * Only RemoveAssetBundle and RemoveAllAssetBundle take entries out of the cache.
 */
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Text;
using System.Security.Cryptography;
using UnityEngine.U2D;
using UnityEngine.Events;

//资源管理器
public class ResourceManager
{
    //AB包
    private static Dictionary<string, AssetBundle> AssetBundleDic = new Dictionary<string, AssetBundle>();

    //Manifest管理器
    private static AssetBundle manifest = null;
    /// <summary>
    /// Set together with manifest on the first LoadAssetBundle call; it lists each bundle's
    /// dependency file names, and LoadAssetBundle expects each of those names to end in ".unity3d".
    /// </summary>
    private static AssetBundleManifest assetBundleManifest = null;

    //缓存图片集 key：图片集名  value：图片集
    private static Dictionary<string, SpriteAtlas> SpriteAtlasDic = new Dictionary<string, SpriteAtlas>();

    /// <summary>
    /// C#写入txt
    /// </summary>
    public static void Write(string path, string data)
    {
        //字符流（写到内存）
        FileStream fs = new FileStream(path, FileMode.Create);
        // FileMode.Create truncates an existing file, so each call replaces the whole content
        // instead of appending; AddDebugTxt relies on this by writing its full accumulated log
        // every time.
        StreamWriter sw = new StreamWriter(fs);

        sw.Write(data);
        sw.Flush();
        sw.Close();
        fs.Close();
    }

    //MD5校验文件传输完整性
    public static string GetMD5HashFromFile(string fileName)
    {
        try
        {
            FileStream file = new FileStream(fileName, FileMode.Open);
            System.Security.Cryptography.MD5 md5 = new System.Security.Cryptography.MD5CryptoServiceProvider();
            // ComputeHash reads the stream to its end, so the hash covers the whole file.
            byte[] retVal = md5.ComputeHash(file);
            file.Close();

            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < retVal.Length; i++)
            {
                // "x2" gives two lowercase hex digits per byte, so the 16-byte MD5 digest becomes
                // a 32-character string.
                sb.Append(retVal[i].ToString("x2"));
            }
            return sb.ToString();
        }
        catch (Exception ex)
        {
            // Only the original message is carried over into a plain Exception; the original
            // exception is not attached as an inner exception.
            throw new Exception("GetMD5HashFromFile() fail, error:" + ex.Message);
        }
    }

    /// <summary>
    /// 加载场景 参数 文件夹名
    /// </summary>
    public static void LoadScene(string SceneName)
    {
        SceneManager.LoadScene(SceneName);
    }

    /// <summary>
    /// lua 是否是数组
    /// </summary>
    public static bool IsArray(System.Object _object)
    {
        // True for an array of any element type, false for null and for non-array collections such
        // as List.
        return _object is System.Array;
    }

    /// <summary>
    /// 拆分路径：返回AB包路径，输出资源名
    /// </summary>
    public static string GetAssetBundlePath(string path, out string name)
    {
        string bundlePath = "";
        string assetName = "";
        // Everything before the last '/' is the bundle path, e.g. "Game/DDZ/Prefabs/DeskPanel"
        // gives bundle "Game/DDZ/Prefabs" and name "DeskPanel".
        string[] parts = path.Split('/');
        for (int i = 0; i < parts.Length - 1; i++)
        {
            if (i == 0)
            {
                bundlePath = parts[i];
            }
            else
            {
                bundlePath = bundlePath + "/" + parts[i];
            }
        }
        // With no '/' the loop never runs, so "Foo" gives bundle "" and name "Foo"; a trailing '/'
        // gives an empty name.
        assetName = parts[parts.Length - 1];
        name = assetName;
        return bundlePath;
    }

    private static AssetBundle GetAssetBundle(string name)
    {
        string path = null;
        // When this flag is true the file is read from streamingAssetsPath, otherwise from an
        // "Arts" folder under persistentDataPath.
        if (LuaFramework.AppConst.GetExternalNetwork)
        {
            path = Application.streamingAssetsPath + "/" + name;
        }
        else
        {
            path = Application.persistentDataPath + "/Arts/" + name;
        }
        // A missing file makes LoadFromFile return null; LoadAssetBundle then fails at
        // assetBundle.name and reports it through its catch.
        return AssetBundle.LoadFromFile(path);
    }

    public static AssetBundle LoadAssetBundle(string name)
    {
        try
        {
            // Lowercasing makes every cache key lowercase, e.g. "Game/DDZ/Prefabs" is stored and
            // looked up as "game/ddz/prefabs".
            name = name.ToLower();
            // The manifest comes from the bundle file named "StreamingAssets" and is loaded only
            // once; later calls reuse both fields.
            if (manifest == null)
            {
                manifest = GetAssetBundle("StreamingAssets");
                assetBundleManifest = manifest.LoadAsset<AssetBundleManifest>("AssetBundleManifest");
            }
        }
        catch (Exception exmanifest)
        {
            // A manifest failure is only logged; assetBundleManifest stays null, so
            // GetAllDependencies below throws into the second catch and the call returns null.
            Debug.LogError("[error][note] 載入 AssetBundleManifest 失敗！請注意 StreamingAssets 下的 StreamingAssets 檔是不是相同平台包出來的！\r\n name: " + name + " err: " + exmanifest.Message);
        }
        try
        {
            if (!AssetBundleDic.ContainsKey(name))
            {
                AssetBundle assetBundle = GetAssetBundle(name + ".unity3d");
                // The lookup uses the loaded bundle's own name, which carries the ".unity3d"
                // suffix; the manifest returns direct and indirect dependencies together.
                var dependencies = assetBundleManifest.GetAllDependencies(assetBundle.name);
                foreach (var dependencyFileName in dependencies)
                {
                    // Strips the 8-character ".unity3d" suffix so the key matches the cache
                    // format, e.g. "common/chip/prefab.unity3d" becomes "common/chip/prefab".
                    var dependencyName = dependencyFileName.Remove(dependencyFileName.Length - ".unity3d".Length, ".unity3d".Length);
                    // A dependency shared by several bundles is loaded and cached only once.
                    if (!AssetBundleDic.ContainsKey(dependencyName))
                    {
                        AssetBundle assetBundle1 = GetAssetBundle(dependencyName + ".unity3d");
                        AssetBundleDic.Add(dependencyName, assetBundle1);
                    }
                }
                // The requested bundle is cached after its dependencies are in place.
                AssetBundleDic.Add(name, assetBundle);
            }
        }
        catch (Exception ex)
        {
            Debug.LogError("[error][note] 获取AB包失敗：" + name + "\nerrmes：" + ex.Message + "\nstack：" + ex.StackTrace);
            return null;
        }
        // Repeated calls with any casing of the same name return the same cached bundle instance.
        return AssetBundleDic[name];
    }

    public static void RemoveAssetBundle(string name)
    {
        // The key must already be lowercase, because no lowercasing happens here; dependencies
        // loaded for this bundle stay cached.
        if (AssetBundleDic.ContainsKey(name))
        {
            // Unload(true) also destroys the assets already loaded from this bundle.
            AssetBundleDic[name].Unload(true);
            AssetBundleDic.Remove(name);
        }
        else
        {
            throw new Exception("AB 包已经移除");
        }

    }

    public static void RemoveAllAssetBundle()
    {
        AssetBundleDic.Clear();
        // Unload(false) keeps objects already loaded from the bundles. manifest and
        // assetBundleManifest are not reset, so later calls keep using the manifest loaded
        // earlier.
        AssetBundle.UnloadAllAssetBundles(false);
    }

    public static GameObject LoadABGameObject(string path)
    {
        string LoadName = "";
        // GetAssetBundlePath fills LoadName with the asset name and returns the bundle path that
        // is passed on.
        AssetBundle assetBundle = LoadAssetBundle(GetAssetBundlePath(path, out LoadName));

        // If LoadAssetBundle returned null, this line throws a NullReferenceException. Among the
        // typed loaders, only LoadABSprite checks for null.
        return assetBundle.LoadAsset<GameObject>(LoadName);
    }

    public static Sprite LoadABSprite(string path)
    {
        string LoadName = "";
        AssetBundle assetBundle = LoadAssetBundle(GetAssetBundlePath(path, out LoadName));

        if (assetBundle != null)
            return assetBundle.LoadAsset<Sprite>(LoadName);

        return null;
    }

    /// <summary>
    /// 获取图片集的中图片
    /// </summary>
    /// <param name="path"></param>
    /// <param name="name">图片名称</param>
    /// <returns></returns>
    public static Sprite LoadAtlasSprite(string path, string name)
    {
        string LoadName = "";
        AssetBundle assetBundle = LoadAssetBundle(GetAssetBundlePath(path, out LoadName));

        // The last path segment names the atlas, and name selects the sprite inside that atlas; a
        // missing atlas throws a NullReferenceException here.
        return assetBundle.LoadAsset<SpriteAtlas>(LoadName).GetSprite(name);
    }

    public static AudioClip LoadABAudioClip(string path)
    {
        string LoadName = "";
        AssetBundle assetBundle = LoadAssetBundle(GetAssetBundlePath(path, out LoadName));

        return assetBundle.LoadAsset<AudioClip>(LoadName);
    }

    public static Material LoadABMaterial(string path)
    {
        string LoadName = "";
        AssetBundle assetBundle = LoadAssetBundle(GetAssetBundlePath(path, out LoadName));

        return assetBundle.LoadAsset<Material>(LoadName);
    }

    public static Texture LoadABTexture(string path)
    {
        string LoadName = "";
        AssetBundle assetBundle = LoadAssetBundle(GetAssetBundlePath(path, out LoadName));

        return assetBundle.LoadAsset<Texture>(LoadName);
    }

    public static Texture2D LoadABTexture2D(string path)
    {
        string LoadName = "";
        AssetBundle assetBundle = LoadAssetBundle(GetAssetBundlePath(path, out LoadName));

        return assetBundle.LoadAsset<Texture2D>(LoadName);
    }

    public static Font LoadABFont(string path)
    {
        string LoadName = "";
        AssetBundle assetBundle = LoadAssetBundle(GetAssetBundlePath(path, out LoadName));

        return assetBundle.LoadAsset<Font>(LoadName);
    }

    public static TextAsset LoadABTextAsset(string path)
    {
        string LoadName = "";
        AssetBundle assetBundle = LoadAssetBundle(GetAssetBundlePath(path, out LoadName));

        return assetBundle.LoadAsset<TextAsset>(LoadName);
    }

    /// <summary>
    /// 加载hotfix.lua 脚本
    /// </summary>
    /// <returns></returns>
    public static TextAsset LoadABHotFixTextAsset(string name)
    {
        // The "lua/hotfix" bundle is searched first and "lua/common" second; a name such as "main"
        // is looked up as the asset "main.lua.txt".
        TextAsset textAsset = LoadAssetBundle("lua/hotfix").LoadAsset<TextAsset>(name + ".lua.txt");
        if (textAsset == null)
        {
            textAsset = LoadAssetBundle("lua/common").LoadAsset<TextAsset>(name + ".lua.txt");
            if (textAsset == null)
            {
                Debug.Log("[error][note] LoadABHotFixTextAsset 加载一个lua热更脚本失敗：" + name + ".lua.txt");
            }
            else
            {
                Debug.Log("[note] LoadABHotFixTextAsset 加载一个lua热更脚本：lua/common 中的 " + name + ".lua.txt");
            }
        }
        else
        {
            Debug.Log("[note] LoadABHotFixTextAsset 加载一个lua热更脚本：lua/hotfix 中的 " + name + ".lua.txt");
        }

        return textAsset;
    }

    /// <summary>
    /// 增加调试日志
    /// </summary>
    public static void AddDebugTxt(String str)
    {
        Debug.Log("打印: "+ str);
        // Entries accumulate in memory for the whole run, and each entry is preceded by a line
        // break, including the first one.
        m_string = m_string + "\r\n" + str;
        // Every call rewrites the file with all entries since start-up, so the amount written
        // grows with each entry.
        ResourceManager.Write(Application.persistentDataPath + "/Debugtxt.txt", m_string);
    }
    private static string m_string = "";
}
