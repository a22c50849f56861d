/*
 * Creates an OpenInstall component when the object starts, registers the wakeup callback before
 * Init, and then asks for install parameters. Wakeup results are only logged. Install results that
 * carry bind data are parsed from JSON into BindData, and the promotionId is saved in PlayerPrefs
 * under the key "promotionId".
 */
using io.openinstall.unity;
using LitJson;
using UnityEngine;

public class OpenInstallManager : MonoBehaviour
{

    // OpenInstall对象声明  
    private OpenInstall openinstall;
	// Use this for initialization
	void Start () {
        // 实例化OpenInstall 对象  
        openinstall = gameObject.AddComponent<OpenInstall>();

        // 注册本次唤起回调(必须匹配Awake事件，否则回调不到)  
        openinstall.RegisterWakeupHandler(getWakeupFinish);

        // 初始化  
        openinstall.Init();

        // 有效期(8小时)内只允许调用一次  
        openinstall.GetInstall(8,getInstallFinish);
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    /**
    * 获取已安装app被拉起的起跳参数(渠道编码及自定义数据)(当用户已安装app，被渠道落地页拉起时调用)  
    * 可能调用多次，建议调用一次后保存结果
    * @param appData OpenInstallData结构体 (渠道编码channelCode、携带的自定义数据bindData)  
    */
    public void getWakeupFinish(OpenInstallData wakeupData)
    {
        GameDebug.Log("OpenInstallUnity getWakeupFinish : 渠道编号=" + wakeupData.channelCode + "， 自定义数据=" + wakeupData.bindData);
    }
    /**
     * 获取安装参数(自然量)(安装后调用一次)  
     * 
     * @param appData OpenInstallData结构体 (渠道编码channelCode、携带的自定义数据bindData)  
     */
    public void getInstallFinish(OpenInstallData installData)
    {
        // The null-conditional operators let a null result be logged without throwing; the check
        // below then decides whether anything is parsed.
        GameDebug.Log("OpenInstallUnity getInstallFinish : 渠道编号=" + installData?.channelCode + "，自定义数据=" + installData?.bindData);

        // Parsing is skipped when the result is null or its bind string is null or empty, so
        // promotionId is only overwritten by real data.
        if (installData != null && !string.IsNullOrEmpty(installData.bindData) && installData.bindData.Length > 0)
        {
            BindData data = JsonMapper.ToObject<BindData>(installData.bindData);
            GameDebug.Log("OpenInstallUnity getInstallFinish " + data.promotionId);
            // Save writes the changed preference to disk at once instead of waiting for the
            // application to quit.
            PlayerPrefs.SetString("promotionId", data.promotionId);
            PlayerPrefs.Save();
        }
    }
}

/// <summary>
/// This is the target of JsonMapper.ToObject, and its promotionId field is filled from the JSON key
/// of the same name.
/// </summary>
public class BindData
{
    public string promotionId;
}
