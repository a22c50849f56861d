/*
 * Countdown component. InitTimer stores the duration and starts a coroutine that subtracts frame
 * time each frame and calls the update callback. Once Timer reaches zero it runs the completion
 * callback and destroys this component.
 */
using System;
using System.Collections;
using UnityEngine;

namespace Assets.Scripts.Game.Zjh.Common
{
  public class ZjhTimer : MonoBehaviour
  {
    public float Timer;

    public void InitTimer(float timer, Action actionUpdate, Action completed)
    {
      this.Timer = timer;
      this.StartCoroutine(this.StartTimer(timer, actionUpdate, completed));
    }

    private IEnumerator StartTimer(float timer, Action actionUpdate, Action completed)
    {
      bool isRunning = true;
      while (isRunning)
      {
        this.Timer -= Time.deltaTime;
        if (actionUpdate != null)
          actionUpdate();
        if (this.Timer <= 0f)
          isRunning = false;
        yield return new WaitForEndOfFrame();
      }

      if (completed != null)
        completed();
      UnityEngine.Object.Destroy(this);
    }
  }
}
