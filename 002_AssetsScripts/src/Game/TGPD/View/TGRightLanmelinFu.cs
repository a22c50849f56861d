/*
 * Keeps three texts in step with TGLogicMananger. TextCf and TextWin show amounts, and TextNumber
 * shows the MoneyCostTable entry at index NowTouZhuBeiLv divided by 1000. Awake subscribes to four
 * named events and OnDestroy removes the same four. Event payloads arrive as TgSetLanmelinFu and
 * go through SetCf, which writes a value at once or counts up to it. The LeftTouZhu and
 * RightTouZhu clicks step the shared index with wraparound and rewrite TextNumber.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Assets.Loader.Scripts.UI;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Game.TGPD.Mananger;
using Assets.Scripts.Module.Common.Manager;
using Assets.Scripts.Module.Tool;
using Assets.Scripts.Module.Tool.iOSTool;

namespace Assets.Scripts.Game.TGPD.View
{
	public class TGRightLanmelinFu:MonoBehaviour
	{
		public Text TextCf;
		public Text TextWin;
		public GameObject LeftTouZhu;
		public GameObject RightTouZhu;
		public Text TextNumber;

		public Tween TweenerCf;
		public Tween TweenerWin;
		// Use this for initialization
		private void Awake ()
		{
			GameSingle<TGLogicMananger>.Instance.addEventListener("SetLanmelinFu",SetLanmelinFu);
			GameSingle<TGLogicMananger>.Instance.addEventListener("SetYingQuLanmelinFu", SetYingQuLanmelinFu);
			GameSingle<TGLogicMananger>.Instance.addEventListener("BackStart",SetBackStart);
			GameSingle<TGLogicMananger>.Instance.addEventListener("RestJieSuYiLun",RestJieSuYiLun);
		}
		protected void Start () 
		{
			//先显示之前的信息
			try
			{
				// If reading CommonManager.Money throws, TextCf falls back to 0 so the first frame
				// still shows a number.
				SetCf(TweenerCf,TextCf,CommonManager.Money);
			}
			catch (System.Exception)
			{
				SetCf(TweenerCf,TextCf,0);
			}
			//显示0
			SetCf(TweenerWin,TextWin,0);
			UGUIEventTriggerListener.Get(LeftTouZhu).onClick += OnLeftTouZhu;
			UGUIEventTriggerListener.Get(RightTouZhu).onClick += OnRightTouZhu;
			// Example: a table entry of 2500 gives 2.5 and shows "2.5", and 3000 gives 3 and shows
			// "3".
			float startShowMoney = GameSingle<TGLogicMananger>.Instance.MoneyCostTable[GameSingle<TGLogicMananger>.Instance.NowTouZhuBeiLv] / 1000f;//用于显示
			TextNumber.text = startShowMoney.ToString(startShowMoney - Mathf.Floor(startShowMoney) > 0 ? "f1" : "f0");
		}

		
		protected void OnDestroy()
		{
			GameSingle<TGLogicMananger>.Instance.removeEventListener("SetLanmelinFu",SetLanmelinFu);
			GameSingle<TGLogicMananger>.Instance.removeEventListener("SetYingQuLanmelinFu", SetYingQuLanmelinFu);
			GameSingle<TGLogicMananger>.Instance.removeEventListener("BackStart",SetBackStart);
			GameSingle<TGLogicMananger>.Instance.removeEventListener("RestJieSuYiLun",RestJieSuYiLun);
		}

		private void SetLanmelinFu(foundation.EventX obj)
		{
			TgSetLanmelinFu note = (TgSetLanmelinFu)obj.mData;
			// zero is false here, so an animated change counts from the amount TextCf shows now.
			SetCf(TweenerCf,TextCf,note.Value,note.Anim,false,true);
		}
		
		private void SetYingQuLanmelinFu(foundation.EventX obj)
		{
			// When Value is 0 the animation is dropped and "0" is written at once; otherwise
			// zero=true makes the count start from 0.
			TgSetLanmelinFu note = (TgSetLanmelinFu)obj.mData;
			//动画&&没钱=显示0.0
			SetCf(TweenerWin,TextWin,note.Value,note.Value!=0f && note.Anim,true,true);
		}
		
		private void SetBackStart(foundation.EventX obj)
		{
			// The click handlers below do not read this grey state; they check IsStarting and
			// IsGuaJi instead.
			ThisTool.SetGrey(LeftTouZhu.GetComponent<Image>(),true);
			ThisTool.SetGrey(RightTouZhu.GetComponent<Image>(),true);
		}
		private void RestJieSuYiLun(foundation.EventX obj)
		{
			ThisTool.SetGrey(LeftTouZhu.GetComponent<Image>(),false);
			LeftTouZhu.GetComponent<UGUIScale>().FindImage();
			ThisTool.SetGrey(RightTouZhu.GetComponent<Image>(),false);
			RightTouZhu.GetComponent<UGUIScale>().FindImage();
		}

		/// <summary>
		/// A value with a fractional part is formatted with "f2" if f2 is true or "f1" otherwise,
		/// and a whole value uses "f0": 2.5 gives "2.50" or "2.5", and 4 gives "4".
		/// </summary>
		public void SetCf(Tween tween,Text text,float money,bool anim = false,bool zero = false,bool f2 = false)
		{
			if (anim)
			{
				DOTween.Kill(tween);
				float originalMoney  = 0;
				try
				{
					originalMoney = float.Parse(text.text);
				}
				catch (System.Exception)
				{
					originalMoney = 0; //钱数出错用0计算
				}
				if (zero)//一论结束要以0开始
				{
					originalMoney = 0;
				}
				// moneyDo is captured by the getter, the setter and onUpdate, so each tween step
				// writes the current interpolated value into the text.
				float moneyDo = originalMoney;
				//整数就不要小数了
				bool haveXiaoShu = money - Mathf.Floor(money) > 0;
				// The decimal choice comes from the target, so a count to 3 shows each step with
				// "f0" and, for example, 1.6 appears as "2".
				tween = DOTween.To(()=> moneyDo, x=> moneyDo = x, money, 0.5f);
				tween.onUpdate = () =>
				{
					if (f2)
					{
						text.text = moneyDo.ToString(haveXiaoShu ? "f2" : "f0");
					}
					else
					{
						text.text = moneyDo.ToString(haveXiaoShu ? "f1" : "f0");
					}
				};
			}
			else
			{
				//整数就不要小数了
				bool haveXiaoShu = money - Mathf.Floor(money) > 0;
				if (f2)
				{
					text.text = money.ToString(haveXiaoShu ? "f2" : "f0");
				}
				else
				{
					text.text = money.ToString(haveXiaoShu ? "f1" : "f0");
				}
			}
		}

		/// <summary>
		/// The current index moves down one and TextNumber is redrawn with the same /1000
		/// formatting as in Start.
		/// </summary>
		private void OnLeftTouZhu(GameObject obj)
		{
			//进行中，点击无效
			if (GameSingle<TGMananger>.Instance.IsStarting||GameSingle<TGLogicMananger>.Instance.IsGuaJi) return;
			GameSingle<TGLogicMananger>.Instance.NowTouZhuBeiLv = 
				ValueLeftRight(GameSingle<TGLogicMananger>.Instance.NowTouZhuBeiLv,
					false,//向左按，向左--
					GameSingle<TGLogicMananger>.Instance.MoneyCostTable.Length-1);//最大值
			var money = GameSingle<TGLogicMananger>.Instance.MoneyCostTable[GameSingle<TGLogicMananger>.Instance.NowTouZhuBeiLv];
			float showMoney = money / 1000f;//用于显示
			//整数就不要小数了
			bool haveXiaoShu = showMoney - Mathf.Floor(showMoney) > 0;
			TextNumber.text = showMoney.ToString(haveXiaoShu?"f1":"f0");
			
		}
		/// <summary>
		/// Mirror of OnLeftTouZhu that moves the index up one.
		/// </summary>
		private void OnRightTouZhu(GameObject obj)
		{
			//进行中，点击无效
			if (GameSingle<TGMananger>.Instance.IsStarting||GameSingle<TGLogicMananger>.Instance.IsGuaJi) return;
			GameSingle<TGLogicMananger>.Instance.NowTouZhuBeiLv = 
				ValueLeftRight(GameSingle<TGLogicMananger>.Instance.NowTouZhuBeiLv,
					true,//向右按，向右++
					GameSingle<TGLogicMananger>.Instance.MoneyCostTable.Length-1);//最大值
			var money = GameSingle<TGLogicMananger>.Instance.MoneyCostTable[GameSingle<TGLogicMananger>.Instance.NowTouZhuBeiLv];
			float showMoney = money / 1000f;//用于显示
			//整数就不要小数了
			bool haveXiaoShu = showMoney - Mathf.Floor(showMoney) > 0;
			TextNumber.text = showMoney.ToString(haveXiaoShu?"f1":"f0");
		}
		
		/// <summary>
		/// Wraps in both directions. With max 4, stepping right from 4 gives 0 and stepping left
		/// from 0 gives 4.
		/// </summary>
		private int ValueLeftRight(int now ,bool right ,int max)
		{
			if (right)
			{
				now ++;
				if (now > max)
				{
					now = 0;
				}
			}
			else
			{
				now --;
				if (now < 0)
				{
					now = max;
				}
			}
			return now;
		}
	}
}
