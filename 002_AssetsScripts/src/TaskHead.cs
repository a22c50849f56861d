/*
 * Shows one helper slot. Awake resets it to a placeholder: "???" text, gray images and the Wenhao
 * object shown. SetPlayerdata loads the head icon and frame sprites, restores white color and
 * hides Wenhao. An empty or null id leaves the placeholder unchanged.
 */
using Assets.Scripts.Module.Common.Ui;
using UnityEngine;
using UnityEngine.UI;

public class TaskHead : MonoBehaviour
{
    public Text playerid;
    public Image playerimg;
    public Image playvip;
    public GameObject Wenhao;

    public void Awake()
    {
        Initialization();
    }

    void Update()
    {

    }
    public void SetPlayerdata(string id,int img,int vip)
    {
        if (!string.IsNullOrEmpty(id))
        {
            playerid.text = id;
             // The sprite path is built from the number; for example, img 3 loads
             // Common/Lobby/Image/Person/icon_3 and vip 2 loads frame_2.
             playerimg.sprite = ResourceManager.LoadABSprite("Common/Lobby/Image/Person/icon_" + img.ToString());
             playvip.sprite = ResourceManager.LoadABSprite("Common/Lobby/Image/Person/frame_" + vip.ToString());
            playerimg.color = Color.white;
            playvip.color = Color.white;
            Wenhao.SetActive(false);
        }
    }

    public void Initialization()
    {
        playerid.text = "???";
        playerimg.color = Color.gray;
        playvip.color = Color.gray;
        Wenhao.SetActive(true);
    }
}
