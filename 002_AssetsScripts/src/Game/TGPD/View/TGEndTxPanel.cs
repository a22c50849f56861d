/*
 * Shows an end-of-round result panel and closes it after five seconds with a ZjhTimer.
 * SetNumberAnim first picks one of three effect objects by comparing the amount with the current
 * bet. It then counts the shown number up from zero to the amount with a DOTween tween.
 */
using Assets.Scripts.Core.UI;
using Assets.Scripts.Game.Zjh.Common;
using Assets.Scripts.Game.TGPD.Mananger;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Game.TGPD.View
{
  public class TGEndTxPanel : NBasePanel
  {
    public GameObject Tx1;
    public GameObject Tx2;
    public GameObject Tx3;
    public Tween Tweener;
    public Text TextNumber;
    public float AnimTimer = 3f;

    protected override void OnStart()
    {
      this.gameObject.AddComponent<ZjhTimer>().InitTimer(5f, null, () => this.RemoveStaticPanel(null, 0));
    }

    protected override void OnInit()
    {
    }

    protected override void OnRemove()
    {
    }

    private void SetTypeTx(float money)
    {
      // The unit is the cost-table entry for the current multiplier divided by 1000. With an entry
      // of 1000 the unit is 1: amounts below 4 close the panel, 4 to under 12 show Tx1, 12 to
      // under 20 show Tx2, and 20 or more show Tx3.
      float num = GameSingle<TGLogicMananger>.Instance.MoneyCostTable[GameSingle<TGLogicMananger>.Instance.NowTouZhuBeiLv] / 1000f;
      if (money < 4f * num)
      {
        this.RemoveStaticPanel(null, 0);
      }
      else
      {
        if (money >= 4f * num && money < 12f * num)
        {
          this.Tx1.SetActive(true);
        }
        else
        {
          if (money >= 12f * num && money < 20f * num)
          {
            this.Tx2.SetActive(true);
          }
          else
          {
            if (money < 20f * num)
              return;
            this.Tx3.SetActive(true);
          }
        }
      }
    }

    public void SetNumberAnim(float money)
    {
      this.SetTypeTx(money);
      // Kills any earlier tween so two tweens do not write TextNumber at once.
      DOTween.Kill(Tweener, false);
      float moneyDo = 0.0f;
      this.Tweener = DOTween.To(() => moneyDo, x => moneyDo = x, money, this.AnimTimer);
      // Each update formats with two decimals or none, depending on NuiTool.ValueHaveXiaoShu for
      // the current value.
      this.Tweener.onUpdate = () => this.TextNumber.text = moneyDo.ToString(NuiTool.ValueHaveXiaoShu(moneyDo) ? "f2" : "f0");
    }
  }
}
