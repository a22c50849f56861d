/*
 * Timed overlay that darkens the screen, then swaps the particle text for the number given to
 * SetTextNumber, runs the stored callback and closes itself. SetTextNumber must run before the
 * callback point for the number and callback to apply.
 */
using System;
using System.Collections;
using Assets.Scripts.Core.UI;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Game.TGPD.View
{
  public class TGFreePanel : NBasePanel
  {
    public GameObject LiZiText;
    public Text ShuZiText;
    private Action Completed;

    public void SetTextNumber(int number, Action completed)
    {
      this.ShuZiText.text = number.ToString();
      this.Completed = completed;
    }

    protected override void OnStart()
    {
      this.BaseNMaskCollider.SetColor(new Color(0.0f, 0.0f, 0.0f, 0.85f));
      this.StartCoroutine(this.CloseOrOpeneText());
    }

    protected override void OnInit()
    {
    }

    protected override void OnRemove()
    {
    }

    /// <summary>
    /// Timeline from start: at 2 s the text swaps and the mask tint turns off, at 3 s the callback
    /// runs, and at 3.75 s the panel removes itself.
    /// </summary>
    private IEnumerator CloseOrOpeneText()
    {
      yield return new WaitForSeconds(2f);
      this.LiZiText.SetActive(false);
      this.ShuZiText.gameObject.SetActive(true);
      this.BaseNMaskCollider.IsColor = false;
      yield return new WaitForSeconds(1f);
      if (this.Completed != null)
        this.Completed();
      yield return new WaitForSeconds(0.75f);
      this.RemoveStaticPanel(null, 0);
    }
  }
}
