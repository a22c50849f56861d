/*
 * Drives a left-side display from four TGLogicMananger events. "BackStart" plays a vertical pulse
 * on Deng. "SetNextTgNumber" and "SetNextTgNumberWall" set a type sprite, a "now&max" label and
 * one layer image. "SetLeftYingText" fades in a sprite, a multiplier and a score, then fades them
 * out 1.5 s later. Awake subscribes and shows type 101 at 0&15, Start hides the score elements,
 * and OnDestroy unsubscribes.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using foundation;
using DG.Tweening;
using Assets.Loader.Scripts;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Game.TGPD.Mananger;

namespace Assets.Scripts.Game.TGPD.View
{
    /// <summary>
    /// Payload for both "SetNextTgNumber" and "SetNextTgNumberWall". Type picks the sprite and the
    /// switch case.
    /// </summary>
    public class SetNextTgNumberData
    {
        public int Type;
        public int Now;
        public int Max;
    }

    /// <summary>
    /// Payload for "SetLeftYingText". Fen can be fractional, which changes how it is formatted.
    /// </summary>
    public class SetLeftYingText
    {
        public int Type;
        public int Now;
        public float Fen;
    }

    public class TGLeftDanGao : MonoBehaviour
    {
        public GameObject Deng;
        public Image XiaoHuiImg;
        public Text XiaoHuiText;
        public Text AddFen;
        public Image MaxNextTg;
        public Text TextNextTg;
        public Image DiJiCengImage;
        public Image DiJiCengBgImage;

        private void Awake()
        {
            GameSingle<TGLogicMananger>.Instance.addEventListener("BackStart", BackStart, 0);
            GameSingle<TGLogicMananger>.Instance.addEventListener("SetNextTgNumber", SetNextTgNumber, 0);
            GameSingle<TGLogicMananger>.Instance.addEventListener("SetLeftYingText", SetLeftYingText, 0);
            GameSingle<TGLogicMananger>.Instance.addEventListener("SetNextTgNumberWall", SetNextTgNumberWall, 0);
            // Sets the initial state before any event arrives, showing the label "0&15" and the
            // Ceng1 layer image.
            SetNextTgNumber(101, 0, 15);
        }

        // Use this for initialization
        private void Start()
        {
            // Hides the score elements instantly, so they stay invisible until the first
            // "SetLeftYingText".
            SetFenClose();
        }

        private void OnDestroy()
        {
            GameSingle<TGLogicMananger>.Instance.removeEventListener("BackStart", BackStart);
            GameSingle<TGLogicMananger>.Instance.removeEventListener("SetNextTgNumber", SetNextTgNumber);
            GameSingle<TGLogicMananger>.Instance.removeEventListener("SetLeftYingText", SetLeftYingText);
            GameSingle<TGLogicMananger>.Instance.removeEventListener("SetNextTgNumberWall", SetNextTgNumberWall);
        }

        private void BackStart(EventX obj)
        {
            StartDengAnimation();
        }

        private void SetNextTgNumber(EventX obj)
        {
            // A payload that is not SetNextTgNumberData throws an InvalidCastException at this
            // cast.
            var data = ((SetNextTgNumberData)obj.mData);
            SetNextTgNumber(data.Type, data.Now, data.Max);
        }

        private void SetNextTgNumberWall(EventX obj)
        {
            var data = ((SetNextTgNumberData)obj.mData);
            SetNextTgNumberWall(data.Type, data.Now, data.Max);
        }

        private void SetLeftYingText(EventX obj)
        {
            var data = ((SetLeftYingText)obj.mData);
            SetFenOpen(data.Type, data.Now, data.Fen);
            // Every score event also calls CreateTdWu, passing the parent transform of XiaoHuiImg.
            GameSingle<TGPrefabMananger>.Instance.CreateTdWu(XiaoHuiImg.transform.parent);
        }


        public void StartDengAnimation()
        {
            {
                // Killing running tweens and resetting the scale to one makes repeated "BackStart"
                // events restart the pulse from scale 1 instead of stacking tweens.
                DOTween.Kill(Deng.transform);
                Deng.transform.localScale = Vector3.one;
                var tween = Deng.transform.DOScaleY(1.25f, 0.25f);
                // The second half starts only when the first completes: Y scale goes up to 1.25
                // over 0.25 s, then back to 1 over 0.25 s with an OutBack overshoot of 1.5.
                tween.onComplete = () =>
                {
                    tween = Deng.transform.DOScaleY(1, 0.25f);
                    tween.SetEase(Ease.OutBack, 1.5f);
                };
            }
        }

        public void SetFenClose()
        {
            // A duration of 0 sets alpha at once, and the final true makes the fade ignore
            // Time.timeScale.
            XiaoHuiImg.CrossFadeAlpha(0, 0, true);
            XiaoHuiText.CrossFadeAlpha(0, 0, true);
            AddFen.CrossFadeAlpha(0, 0, true);
        }

        public void SetFenCloseAnimation()
        {
            XiaoHuiImg.CrossFadeAlpha(0, 1, true);
            XiaoHuiText.CrossFadeAlpha(0, 1, true);
            AddFen.CrossFadeAlpha(0, 1, true);
        }

        public void SetFenOpen(int type = 1, int typeNumber = 1, float fen = 1)
        {
            // Resetting alpha to 0 first makes the fade-in always start from invisible, even if
            // the previous score is still showing.
            SetFenClose();
            XiaoHuiImg.CrossFadeAlpha(1, 0.5f, true);
            XiaoHuiText.CrossFadeAlpha(1, 0.5f, true);
            AddFen.CrossFadeAlpha(1, 0.5f, true);
            XiaoHuiImg.sprite = ResourceManager.LoadABSprite("Game/TGPD/Image/TGImage/" + type.ToString());
            XiaoHuiText.text = "X" + typeNumber.ToString();
            // Fractional scores get two decimals and whole ones none. For example, 2.5 shows
            // "2.50" and 3 shows "3". Zero or negative scores give empty text, including -1.5,
            // whose fractional part 0.5 passes this check but fails fen > 0.
            if (fen - Mathf.Floor(fen) > 0)
            {
                AddFen.text = fen > 0 ? fen.ToString("f2") : "";
            }
            else
            {
                AddFen.text = fen > 0 ? fen.ToString("f0") : "";
            }
            // CancelInvoke drops any pending fade-out, so the new score stays visible for a full
            // 1.5 s from this call.
            CancelInvoke();
            Invoke("SetFenCloseAnimation", 1.5f);
        }

        public void SetNextTgNumber(int type, int now, int max)
        {
            // The label joins the two values with "&". For example, now 3 and max 15 show "3&15".
            MaxNextTg.sprite = ResourceManager.LoadABSprite("Game/TGPD/Image/TGImage/" + type.ToString());
            TextNextTg.text = now.ToString() + "&" + max.ToString();

            // Type 104 reuses Ceng1, and types outside 101 to 104 leave DiJiCengImage unchanged.
            switch (type)
            {
                case 101:
                    DiJiCengImage.sprite = ResourceManager.LoadABSprite("Game/TGPD/Image/Ceng/Ceng1");
                    break;
                case 102:
                    DiJiCengImage.sprite = ResourceManager.LoadABSprite("Game/TGPD/Image/Ceng/Ceng2");
                    break;
                case 103:
                    DiJiCengImage.sprite = ResourceManager.LoadABSprite("Game/TGPD/Image/Ceng/Ceng3");
                    break;
                case 104:
                    DiJiCengImage.sprite = ResourceManager.LoadABSprite("Game/TGPD/Image/Ceng/Ceng1");
                    break;
            }
        }

        /// <summary>
        /// Same as SetNextTgNumber, except it sets DiJiCengBgImage to a Ding sprite and leaves
        /// DiJiCengImage alone.
        /// </summary>
        public void SetNextTgNumberWall(int type, int now, int max)
        {
            MaxNextTg.sprite = ResourceManager.LoadABSprite("Game/TGPD/Image/TGImage/" + type.ToString());
            TextNextTg.text = now.ToString() + "&" + max.ToString();

            switch (type)
            {
                case 101:
                    DiJiCengBgImage.sprite = ResourceManager.LoadABSprite("Game/TGPD/Image/Ceng/Ding1");
                    break;
                case 102:
                    DiJiCengBgImage.sprite = ResourceManager.LoadABSprite("Game/TGPD/Image/Ceng/Ding2");
                    break;
                case 103:
                    DiJiCengBgImage.sprite = ResourceManager.LoadABSprite("Game/TGPD/Image/Ceng/Ding3");
                    break;
                case 104:
                    DiJiCengBgImage.sprite = ResourceManager.LoadABSprite("Game/TGPD/Image/Ceng/Ding1");
                    break;
            }
        }
    }
}
