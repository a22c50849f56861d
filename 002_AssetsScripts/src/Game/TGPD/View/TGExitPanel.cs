/*
 * Confirmation dialog for leaving the game. It scales in when initialised, Cancel closes the
 * panel, and Exit asks EldatoHallManager to send the exit-game request.
 */
using System;
using Assets.Loader.Scripts.UI;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Module.EldatoHall.Mananger;
using UnityEngine;

namespace Assets.Scripts.Game.TGPD.View
{
  public class TGExitPanel : NBasePanel
  {
    public GameObject BtnCanel;
    public GameObject BtnExit;

    protected override void OnStart()
    {
      UGUIEventTriggerListener.Get(this.BtnCanel).onClick += new Action<GameObject>(this.OnBtnCanel);
      UGUIEventTriggerListener.Get(this.BtnExit).onClick += new Action<GameObject>(this.OnBtnExit);
    }

    protected override void OnInit()
    {
      this.BaseNDoTween.StartScaleAnimaton(null, false);
    }

    protected override void OnRemove()
    {
    }

    private void OnBtnCanel(GameObject obj)
    {
      this.RemoveStaticPanel(null, 0);
    }

    private void OnBtnExit(GameObject obj)
    {
      // This handler does not remove the panel itself.
      AlwaySingle<EldatoHallManager>.Instance.SendExitGame();
    }
  }
}
