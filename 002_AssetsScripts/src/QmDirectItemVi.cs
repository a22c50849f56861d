/*
 * A scroll-list row showing a day value. RefreshChildData casts its data to int, puts the number
 * in txtDate, and shows bg only for odd values. The lifecycle overrides are empty.
 */
using UnityEngine;
using Assets.Scripts.Module.Common.Ui.BaseScrollView;
using UnityEngine.UI;

/// <summary>
/// 日期
/// </summary>

public class QmDirectItemVi : ViewItem {

    public GameObject bg;

    public Text txtDate;

    public Text txtDirectAdd;

    public Text txtDierctYeji;

    public Text txtDirectChongzhi;

    public Text txtTuanAdd;

    public Text txtTuanYeji;

    public Text txtTuanChongzhi;

    public Text txtTotal;

    // Use this for initialization
    void Start() {

    }

    public override void OnReceived(bool isMine) {

    }

    protected override void OnStart() {

    }

    protected override void OnInit() {
        
    }

    protected override void OnRemove() {

    }

    protected override void RefreshChildData(object data) {
        // The unboxing cast throws if the list passes anything other than a boxed int.
        int d_ = (int)data;
        txtDate.text = d_.ToString();
        // For example, 3 shows bg and 4 hides it, so consecutive values alternate.
        bg.SetActive(d_ % 2 == 1);
    }
}
