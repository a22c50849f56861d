using UnityEngine;

/// <summary>
/// 统一的Game调试脚本
///
///【打印方式】
///GameDebug.Log()
///GameDebug.LogColor()
///GameDebug.LogJson()
///GameDebug.LogError()
///GameDebug.LogWarning()
///GameDebug.LogYellow()
///GameDebug.LogGreen() 
///GameDebug.LogRed()
///GameDebug.LogGame()（紫色打印）
///
///【打开所有打印】
///GameDebug.logEnable = true
///</summary>
public class GameDebug
{
    /// <summary>
    /// 打印总开关
    /// </summary>
    public static bool logEnable = true;
    
    /// <summary>
    /// 打印自定义文本
    /// </summary>
    /// <param name="text"></param>
    public static void Log(object text)
    {
        //判断全局打印开关
        if (!logEnable)
        {
            // When logEnable is false, every method returns before formatting, so text is never
            // converted to a string.
            return;
        }

        // The format string "[HH: mm:ss] " has a space after the first colon, so 09:05:30 prints
        // as "[09: 05:30]", unlike the coloured methods.
        Debug.Log(System.DateTime.Now.ToString("[HH: mm:ss] ") + text);
    }

    /// <summary>
    /// 制定颜色打印
    /// </summary>
    /// <param name="text"></param>
    public static void LogColor(object text, string color)
    {
        //判断全局打印开关
        if (!logEnable)
        {
            return;
        }

        // The timestamp is built first and then used as part of the format string, so {0} is the
        // colour and {1} the text. Color takes a rich-text value such as "red" or "#FF0000FF".
        Debug.Log(string.Format(System.DateTime.Now.ToString("[HH:mm:ss] ") + "<color={0}>{1}</color>", color, text));
    }

    /// <summary>
    /// 打印为Json格式
    /// 标准Log打印：UnityEngine.JsonUtility.ToJson(text)
    /// </summary>
    /// <param name="text"></param>
    public static void LogJson(object text,bool pretty = true)
    {
        //判断全局打印开关
        if (!logEnable)
        {
            return;
        }

        // Timestamp is not added here, so the console line holds only the JSON text. JsonUtility
        // serializes public and serializable fields of a plain object; pretty defaults to true,
        // giving indented multi-line output.
        Debug.Log(UnityEngine.JsonUtility.ToJson(text, pretty));
    }
    
    /// <summary>
    /// 打印Error级别信息
    /// </summary>
    /// <param name="text"></param>
    public static void LogError(object text)
    {
        //判断全局打印开关
        if (!logEnable)
        {
            return;
        }

        Debug.LogError(System.DateTime.Now.ToString("[HH: mm:ss] ") + text);
    }
    
    /// <summary>
    /// 打印游戏级信息
    /// </summary>
    /// <param name="text"></param>
    public static void LogGame(object text)
    {
        //判断全局打印开关
        if (!logEnable)
        {
            return;
        }

        // The whole line, timestamp included, sits inside one rich-text colour tag; the Unity
        // console renders it, while plain log files keep the tags as text.
        Debug.Log("<color=#D100FFFF>" + System.DateTime.Now.ToString("[HH:mm:ss] ") + text + "</color>");
    }
    
    /// <summary>
    /// 打印绿色信息
    /// </summary>
    /// <param name="text"></param>
    public static void LogGreen(object text)
    {
        //判断全局打印开关
        if (!logEnable)
        {
            return;
        }

        Debug.Log("<color=#48FF00FF>" + System.DateTime.Now.ToString("[HH:mm:ss] ") + text + "</color>");
    }

    /// <summary>
    /// 打印红色信息
    /// </summary>
    /// <param name="text"></param>
    public static void LogRed(object text)
    {
        //判断全局打印开关
        if (!logEnable)
        {
            return;
        }

        // A space is added before the closing tag, so the message ends with one trailing space.
        Debug.Log("<color=#FF534A>" + System.DateTime.Now.ToString("[HH:mm:ss] ") + text + " </color>");
    }

    /// <summary>
    /// 打印Warning级别信息
    /// </summary>
    /// <param name="text"></param>
    public static void LogWarning(object text)
    {
        //判断全局打印开关
        if (!logEnable)
        {
            return;
        }
        
        Debug.LogWarning(System.DateTime.Now.ToString("[HH: mm:ss] ") + text);
    }

    /// <summary>
    /// 打印黄色信息
    /// </summary>
    /// <param name="text"></param>
    public static void LogYellow(object text)
    {
        //判断全局打印开关
        if (!logEnable)
        {
            return;
        }

        Debug.Log("<color=#FBFF00FF>" + System.DateTime.Now.ToString("[HH:mm:ss] ") + text + "</color>");
    }
    
}
