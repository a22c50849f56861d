/*
 * Runs one five-column, three-row spinning round on screen. It seeds the columns with random
 * symbols, listens to CSDGameManager events, and when a result arrives it writes the new symbols
 * into each column's data, scrolls the columns, finds winning chains and plays win, big-win or
 * free-game effects. Data flows from the RichesResult in the GameResult event through
 * GameResultChain, which fills GameDatas and WinChain, to SetScroolViewLoop, which reads both
 * while it animates. isPlaying is set by StartGame and cleared only at the end of
 * SetScroolViewLoop, so a new start is ignored while a round plays. The round's end is reported
 * back by dispatching GameGuaJi or GameAnimationEnd.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using DG.Tweening.Core;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Game.CSD.Manager;
using Assets.Scripts.Game.CSD.UI;
using Assets.Scripts.Game.GameTool;
using Assets.Scripts.Manager.Audio;
using Assets.Scripts.Module.Common.Ui.BaseScrollView;
using Assets.Scripts.NetWork.CSD;
using Assets.Scripts.NetWork.Common;
using foundation;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Game.CSD.Manager
{
    public class CSDGameController : GameSingle<CSDGameController>
	{
		/// <summary>
		/// Pairs one BaseScrollView with the LineData list it displays; InitData builds five of
		/// these, one per column.
		/// </summary>
		public class ScrooViewDatas
		{
			public BaseScrollView scroollview;
			public List<LineData> datas;
		}

		/// <summary>
		/// lie holds the column index and data the symbol value; GameResultChain rewrites both for
		/// rows 0 to 5 before each scroll.
		/// </summary>
		public class LineData
		{
			public int lie;
			public int data;
		}

		/// <summary>
		/// Payload of the ShowWinResult event. chain lists cell indices encoded as column*3+row,
		/// and gold is 0 for the combined highlight or the single chain's payout.
		/// </summary>
		public class WinResult
		{
			public int gold;
			public List<int> chain;
		}

		/// <summary>
		/// Stake levels. InitData sets MoneyCost to the first entry, 500, and every payout and win
		/// tier is scaled by MoneyCost.
		/// </summary>
		public int[] MoneyCostTable = new int[] { 500, 1000, 2000, 3000, 4000, 5000, 6000, 7000, 8000, 9000, 10000, 20000, 30000, 40000, 50000, 60000, 70000, 80000, 90000, 100000, 500000, 1000000, 1500000, 2000000, 3000000 };
		public int MoneyCost;
		public float MoveScal = 1f;
		/// <summary>
		/// Symbols per column; the scroll distance is this minus the three visible rows, so 30
		/// cells for 33.
		/// </summary>
		public int EveryScrollItemCount = 33;
		public bool isPlaying;
		public bool isShowResult;
		[SerializeField]
		private int[,] GameDatas;
		public bool isAddSpeed;
		public bool isScrolling;
		public bool isGuaji;
		public bool isFreeGame;
		public int[] LuoPosInts = new int[3];
		private ScrooViewDatas[] ScrooViews;
		public GameObject[] Kuangs;
		public RichesResult RichesResult;
		public GameObject Cloud1;
		public GameObject Cloud2;
		public Image Bg;
		public Image KuangBg1;
		public Image KuangBg2;
		public Text FreeGameCouts;
		public Image FreeGameImage;
		public GameObject CSYFreeGameEffect;
		public Transform KuangParenTransform;
		public GameObject GameStartKuangEffect;
		private Transform gameRootTransform;
		private GameObject WinMoneyEffect;
		/// <summary>
		/// Key is the row (0 to 2) of the starting symbol in column 0, which is also its cell
		/// index; the value holds every combination of matching cells, one per later column, built
		/// by GetPermutation.
		/// </summary>
		private Dictionary<int, List<List<int>>> WinChain;
		public CSDAnimationController CSDAnimationController;
		public Animation GameStart;
		/// <summary>
		/// Kept so StartGame can stop them, since ShowWinResule never ends on its own when it
		/// cycles chains.
		/// </summary>
		private IEnumerator ShowResultCoroutine;
		private IEnumerator ShowWinEffectCoroutine;
		public Transform GameRootTransform
		{
			get
			{
				// When the cached field is null, the root is looked up by name on every access.
				return gameRootTransform ?? GameObject.Find("CSDGameRoot").transform;
			}
		}

		protected override void Init()
		{
			// InitData indexes the first five child scroll views, so they must already exist. The
			// four listeners added here must match the four removed in OnReset.
			InitUI();
			InitData();
			GameSingle<CSDGameManager>.Instance.addEventListener("GameStart",StartGame);
			GameSingle<CSDGameManager>.Instance.addEventListener("GameResult",GameResult);
			GameSingle<CSDGameManager>.Instance.addEventListener("CSXiShouUI",CSUiXIShou);
			GameSingle<CSDGameManager>.Instance.addEventListener("CSFangChuUI",CSUiFangChu);
		}

		protected override void OnReset()
		{
			// Stopping coroutines first ends any endless ShowWinResule cycle before the handlers
			// are detached.
			StopAllCoroutines();
			GameSingle<CSDGameManager>.Instance.removeEventListener("GameStart",StartGame);
			GameSingle<CSDGameManager>.Instance.removeEventListener("GameResult",GameResult);
			GameSingle<CSDGameManager>.Instance.removeEventListener("CSXiShouUI",CSUiXIShou);
			GameSingle<CSDGameManager>.Instance.removeEventListener("CSFangChuUI",CSUiFangChu);
		}

		public void Update()
		{
		}

		private void InitUI()
		{
			// Without the intro animation the panels are not moved, GameStartAnimationEnd is not
			// dispatched and the background music is not started.
			if (GameStart == null)
			{
				return;
			}
			GameStart.Play();
			// The scale tween to one lasts as long as the intro clip and serves only as a timer:
			// its onComplete fires when the clip ends.
			Tweener tweener = GameStart.transform.DOScale(Vector3.one, GameStart.clip.length);
			AlwaySingle<AudioManager>.Instance.PlayAloneSound("Game/CSD/Audio/csd_clouds");
			tweener.onComplete = delegate
			{
				GameSingle<CSDGameManager>.Instance.simpleDispatch("GameStartAnimationEnd");
				// Slides the character, the column frame and the clouds to their play positions
				// over 0.5 s; the frame target (440, 20) is the same spot that CSUiFangChu
				// restores.
				DOTween.To(() => CSDAnimationController.transform.GetComponent<RectTransform>().anchoredPosition, delegate(Vector2 x)
				{
					CSDAnimationController.transform.GetComponent<RectTransform>().anchoredPosition = x;
				}, new Vector2(-604f, -9f), 0.5f);
				DOTween.To(() => KuangParenTransform.transform.GetComponent<RectTransform>().anchoredPosition, delegate(Vector2 x)
				{
					KuangParenTransform.transform.GetComponent<RectTransform>().anchoredPosition = x;
				}, new Vector2(440f, 20f), 0.5f);
				DOTween.To(() => Cloud1.transform.GetComponent<RectTransform>().anchoredPosition, delegate(Vector2 x)
				{
					Cloud1.transform.GetComponent<RectTransform>().anchoredPosition = x;
				}, new Vector2(210f, 115f), 0.5f);
				DOTween.To(() => Cloud2.transform.GetComponent<RectTransform>().anchoredPosition, delegate(Vector2 x)
				{
					Cloud2.transform.GetComponent<RectTransform>().anchoredPosition = x;
				}, new Vector2(-260f, 150f), 0.5f);
				CSDAnimationController.PlayAnimation(CSAnimationState.Idle);
				AlwaySingle<AudioManager>.Instance.PlayMusicLoop(AudioEnum.CSDBGM);
			};
		}

		private void CSUiXIShou(EventX obj)
		{
			// Reparents the frame under the fifth animation object so it moves with it; the event
			// data must be a Vector2 local target.
			KuangParenTransform.transform.SetParent(CSDAnimationController.CsAnimationGameObjects[4].transform);
			Tweener tween = KuangParenTransform.DOLocalMove((Vector2) obj.mData, 0.5f);
			Tweener tween2 = KuangParenTransform.DORotate(new Vector3(360f, 360f), 3f);
			Tweener tween3 = KuangParenTransform.DOScale(Vector3.zero, 0.5f);
			// The 3 s rotation is killed here when the 0.5 s move ends, and the frame stays hidden
			// until CSUiFangChu shows it again.
			tween.onComplete = delegate
				{
					tween.Kill();
					tween2.Kill();
					tween3.Kill();
					KuangParenTransform.gameObject.SetActive(false);
				};
		}

		private void CSUiFangChu(EventX obj)
		{
			// Swaps in the free-time frame art; PlayFreeGame sets the normal sprites back when the
			// free spins end.
			FreeGameImage.gameObject.SetActive(false);
			KuangBg1.sprite = ResourceManager.LoadABSprite("Game/CSD/Image/box_list_freetime");
			KuangBg2.sprite = ResourceManager.LoadABSprite("Game/CSD/Image/box_bg_freetime");
			KuangParenTransform.transform.SetParent(transform);
			KuangParenTransform.GetComponent<RectTransform>().anchoredPosition = new Vector2(440, 20);
			KuangParenTransform.gameObject.SetActive(true);
			// Scales the frame back up from the zero scale left by CSUiXIShou.
			Tweener tween = KuangParenTransform.DOScale(Vector3.one, 0.5f);
			tween.onComplete = delegate
				{
					tween.Kill();
				};
		}

		private void InitData()
		{
			MoneyCost = MoneyCostTable[0];
			GameDatas = new int[5,3];
			ScrooViews = new ScrooViewDatas[5];
			WinChain = new Dictionary<int, List<List<int>>>();
			// Columns map to scroll views in hierarchy order, so at least five must exist under
			// this object.
			BaseScrollView[] componentsInChildren = transform.GetComponentsInChildren<BaseScrollView>();
			for (int i = 0; i < ScrooViews.Length; i++)
			{
				ScrooViewDatas scrooViewDatas = new ScrooViewDatas();
				scrooViewDatas.datas = new List<LineData>();
				scrooViewDatas.scroollview = componentsInChildren[i];
				for (int j = 0; j < EveryScrollItemCount; j++)
				{
					LineData lineData = new LineData();
					lineData.lie = i;
					// Random.Range with ints excludes the max, so seeds run from 1 to 8.
					lineData.data = Random.Range(1, 9);
					scrooViewDatas.datas.Add(lineData);
					// The first three seeds become the visible rows, so GameDatas matches what the
					// columns show before any result arrives.
					if (j <= 2)
					{
						GameDatas[i, j] = lineData.data;
					}
				}
				ScrooViews[i] = scrooViewDatas;
				ScrooViews[i].scroollview.Init();
				ScrooViews[i].scroollview.MyGrid.transform.localPosition = Vector3.zero;
				ScrooViews[i].scroollview.objectsDataArr = new ArrayList(scrooViewDatas.datas);
				ScrooViews[i].scroollview.RefreshPrefabs(scrooViewDatas.datas);
			}
		}

		public void StartGame(EventX obj)
		{
			GameDebug.LogGame("开始游戏");
			// Repeated start events during a round are dropped until SetScroolViewLoop clears
			// isPlaying.
			if (isPlaying)
			{
				return;
			}
			isPlaying = true;
			for (int i = 0; i < LuoPosInts.Length; i++)
			{
				LuoPosInts[i] = 0;
			}
			CSDAnimationController.PlayAnimation(CSAnimationState.Idle);
			// Requests the round at the current stake; the result arrives later through the
			// GameResult event.
			GameSingle<CSDGameManager>.Instance.StartGame(MoneyCost);
			// Stops a win effect or an endless chain cycle that is still running from the previous
			// round.
			if (ShowWinEffectCoroutine != null)
			{
				StopCoroutine(ShowWinEffectCoroutine);
			}
			if (ShowResultCoroutine != null)
			{
				StopCoroutine(ShowResultCoroutine);
			}
			if (GameStartKuangEffect.activeSelf)
			{
				GameStartKuangEffect.SetActive(false);
			}
			AlwaySingle<AudioManager>.Instance.PlayAloneSound("Game/CSD/Audio/btn_start");
			GameSingle<CSDGameManager>.Instance.simpleDispatch("CloseShowWinResult");
		}

		private void GameResult(EventX obj)
		{
			GameDebug.LogGame("游戏结果");
			// mData must be a RichesResult whose rich.item holds at least 15 entries, three per
			// column.
			RichesResult richesResult = (RichesResult)obj.mData;
			RichesResult = richesResult;
			// Chains are built before the scroll so the column data already holds the new symbols
			// when RefreshScroolUi rebinds it.
			GameResultChain(RichesResult.rich.item);
			StartCoroutine(SetScroolViewLoop());
			AlwaySingle<AudioManager>.Instance.PlayAloneSound("Game/CSD/Audio/roll",0.5f);
			
		}

		public IEnumerator SetScroolViewLoop()
		{
			RefreshScroolUi();
			// With MoveScal 1 the columns tween for 2 s. PlayScroolAnimation returns once all
			// columns have started (about 0.75 s), so the wait that follows lets the tween finish.
			float speed = 2 * MoveScal;
			isScrolling = true;
			yield return StartCoroutine(PlayScroolAnimation(speed));
			yield return new WaitForSeconds(speed);
			isScrolling = false;
			// A free-game trigger highlights its chains but skips the money effect; its own
			// rich.gold is reported in PlayFreeGame's final refresh.
			if (RichesResult.freeGame != null)
			{
				ShowWinAllIconResult();
				yield return new WaitForSeconds(0.75f);
				yield return StartCoroutine(PlayFreeGameAnimation());
				yield return StartCoroutine(PlayFreeGame());
			}
			else
			{
				if (RichesResult.rich.gold > 0)
				{
					// Both coroutines are created before they run so StartGame can stop them by
					// reference.
					ShowResultCoroutine = ShowWinResule();
					ShowWinEffectCoroutine = ShowResultWinMoney(RichesResult.rich.gold);
					GameSingle<CSDGameManager>.Instance.simpleDispatch("PlayerUIDataRefresh", RichesResult);
					yield return StartCoroutine(ShowWinEffectCoroutine);
					if (isGuaji)
					{
						StartCoroutine(ShowResultCoroutine);
					}
					else
					{
						StartCoroutine(ShowResultCoroutine);
					}
				}
				else
				{
					GameSingle<CSDGameManager>.Instance.simpleDispatch("PlayerUIDataRefresh", RichesResult);
					if (!isGuaji)
					{
						CSDAnimationController.PlayAnimation(CSAnimationState.NoWin);
					}
				}
			}
			// The round counts as finished only here, after any win or free-game sequence, so
			// StartGame stays blocked for that whole time.
			isPlaying = false;
			if (isGuaji)
			{
				GameDebug.LogGame("挂机继续游戏");
				GameSingle<CSDGameManager>.Instance.simpleDispatch("GameGuaJi");
			}
			else
			{
				GameDebug.LogGame("游戏结束");
				GameSingle<CSDGameManager>.Instance.simpleDispatch("GameAnimationEnd");
			}
		}

		private void RefreshScroolUi()
		{
			// Rebinds each column to its rewritten data and resets the grid to zero, so every
			// scroll starts from the same place.
			for (int i = 0; i < ScrooViews.Length; i++)
			{
				ScrooViews[i].scroollview.objectsDataArr = new ArrayList(ScrooViews[i].datas);
				ScrooViews[i].scroollview.RefreshPrefabs(ScrooViews[i].datas);
				ScrooViews[i].scroollview.MyGrid.transform.localPosition = Vector3.zero;
			}
		}

		private IEnumerator PlayScroolAnimation(float speed)
		{
			for (int i = 0; i < ScrooViews.Length; i++)
			{
				// Moves each grid down by (EveryScrollItemCount - 3) cells; the InOutBack ease
				// with 0.3 overshoot swings past both ends of the move.
				ScrooViews[i].scroollview.MyGrid.transform.DOLocalMoveY(-ScrooViews[i].scroollview.GetComponent<ScrollLoopController>().CellSize.y * (EveryScrollItemCount - 3), speed).SetEase(Ease.InOutBack, 0.3f);
				// The scale tween is used for its onComplete, which plays the stop sound
				// 0.75*speed s in, or 1.5 s at speed 2.
				ScrooViews[i].scroollview.transform.DOScale(Vector3.one, 0.75f * speed).onComplete = delegate
				{
					AlwaySingle<AudioManager>.Instance.PlayAloneSound("Game/CSD/Audio/csd_note");
				};
				// Starts the columns 0.15 s apart, from left to right.
				yield return new WaitForSeconds(0.15f);
			}
		}

		private IEnumerator PlayFreeGameAnimation()
		{
			FreeGameImage.gameObject.SetActive(true);
			FreeGameImage.transform.localScale = Vector3.zero;
			FreeGameImage.transform.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBack);
			AlwaySingle<AudioManager>.Instance.PlayAloneSound("Game/CSD/Audio/csd_ling");
			// Waits for the length returned for the FreeGame animation before switching the
			// background.
			yield return new WaitForSeconds(CSDAnimationController.PlayAnimation(CSAnimationState.FreeGame));
			Bg.sprite = ResourceManager.LoadABSprite("Game/CSD/Image/bg_freetime");
			GameSingle<CSDGameManager>.Instance.simpleDispatch("FreeGameStart");
		}

		private IEnumerator PlayFreeGame()
		{
			// The start and idle buttons are disabled for the whole sequence and enabled again at
			// its end.
			FindObjectOfType<CSDPlayerPanel>().StartGameButton.interactable = false;
			FindObjectOfType<CSDPlayerPanel>().GuaJiButton.interactable = false;
			isFreeGame = true;
			FreeGameCouts.gameObject.SetActive(true);
			CSYFreeGameEffect.SetActive(true);
			AlwaySingle<AudioManager>.Instance.PlayMusicLoop(AudioEnum.CSDFreeGameBgm);
			float speed = 1f;
			GameSingle<CSDGameManager>.Instance.simpleDispatch("CloseShowWinResult");
			// Works back to the balance before the free-spin wins: curGold 10000 with wins 200, 0
			// and 300 gives 9500. Each per-spin refresh sends this same balance along with that
			// spin's win.
			long gold = RichesResult.curGold;
			for (int i = 0; i < RichesResult.freeGame.Length; i++)
			{
				gold -= RichesResult.freeGame[i].gold;
			}
			for (int i = 0; i < RichesResult.freeGame.Length; i++)
			{
				GameSingle<CSDGameManager>.Instance.simpleDispatch("CloseShowWinResult");
				GameResultChain(RichesResult.freeGame[i].item);
				// The counter shows the spins left after this one, so three spins read 2, 1, 0.
				FreeGameCouts.text = (RichesResult.freeGame.Length - 1 - i).ToString();
				CSDAnimationController.PlayAnimation(CSAnimationState.Idle);
				RefreshScroolUi();
				yield return StartCoroutine(PlayScroolAnimation(speed));
				RichesResult richesResult = new RichesResult();
				richesResult.curGold = gold;
				richesResult.rich = new Rich
				{
					gold = RichesResult.freeGame[i].gold
				};
				GameSingle<CSDGameManager>.Instance.simpleDispatch("PlayerUIDataRefresh", richesResult);
				// Losing spins wait 1.5 s; winning ones wait speed, then play the win effect with
				// the sml_2 sound forced.
				if (RichesResult.freeGame[i].gold > 0)
				{
					yield return new WaitForSeconds(speed);
					yield return StartCoroutine(ShowResultWinMoney(RichesResult.freeGame[i].gold,false,true));
				}
				else
				{
					yield return new WaitForSeconds(1.5f);
				}
			}
			long gold2 = 0L;
			// Sums all free-spin wins for the closing effect. The UI refresh sets the final balance
			// and adds only the triggering spin's own win, as each free spin was added above.
			for (int i = 0; i < RichesResult.freeGame.Length; i++)
			{
				gold2 += RichesResult.freeGame[i].gold;
			}
			RichesResult richesResult2 = new RichesResult();
			// The final refresh sends the server's end balance.
			richesResult2.curGold = RichesResult.curGold;
			richesResult2.rich = new Rich
			{
				gold = RichesResult.rich.gold
			};
			GameSingle<CSDGameManager>.Instance.simpleDispatch("PlayerUIDataRefresh", richesResult2);
			// With isfreegame true, the total always gets big-win effect type 4 and a 6 s wait.
			yield return StartCoroutine(ShowResultWinMoney(gold2, true));
			isFreeGame = false;
			FindObjectOfType<CSDPlayerPanel>().StartGameButton.interactable = true;
			FindObjectOfType<CSDPlayerPanel>().GuaJiButton.interactable = true;
			FreeGameCouts.gameObject.SetActive(false);
			CSDAnimationController.PlayAnimation(CSAnimationState.Idle);
			GameSingle<CSDGameManager>.Instance.simpleDispatch("FreeGameEnd");
			CSYFreeGameEffect.SetActive(false);
			Bg.sprite = ResourceManager.LoadABSprite("Game/CSD/Image/bg");
			KuangBg1.sprite = ResourceManager.LoadABSprite("Game/CSD/Image/box_list");
			KuangBg2.sprite = ResourceManager.LoadABSprite("Game/CSD/Image/box_bg");
			AlwaySingle<AudioManager>.Instance.PlayMusicLoop(AudioEnum.CSDBGM);
		}

		private IEnumerator ShowWinResule()
		{
			// In idle or free-game play the chains are not cycled; the coroutine only waits 1.5 s.
			if (isGuaji || isFreeGame)
			{
				yield return new WaitForSeconds(1.5f);
				yield break;
			}
			// A single chain has already been highlighted by ShowResultWinMoney, so there is
			// nothing to cycle.
			if (WinChain.Count == 1)
			{
				KeyValuePair<int, List<List<int>>> keyValuePair = WinChain.FirstOrDefault();
				if (keyValuePair.Value.Count == 1)
				{
					yield return new WaitForSeconds(1.5f);
					yield break;
				}
			}
			// Loops until StartGame or OnReset stops it: it highlights all chains, then shows each
			// chain with its payout for 1.5 s apiece.
			while (true)
			{
				ShowWinAllIconResult();
				yield return new WaitForSeconds(1.5f);
				using (Dictionary<int, List<List<int>>>.Enumerator enumerator = WinChain.GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						KeyValuePair<int, List<List<int>>> current = enumerator.Current;
						for (int i = 0; i < current.Value.Count; i++)
						{
							List<int> list = new List<int>();
							list.Add(current.Key);
							for (int j = 0; j < current.Value[i].Count; j++)
							{
								list.Add(current.Value[i][j]);
							}
							WinResult winResult = new WinResult();
							// The list holds the key plus one cell per matching column, so its
							// count is the chain length, 3 to 5, and the symbol is the one at
							// column 0, row key.
							winResult.gold = WinEveryResultMoeny(GameDatas[0, current.Key], list.Count);
							winResult.chain = list;
							GameSingle<CSDGameManager>.Instance.simpleDispatch("ShowWinResult", winResult);
							yield return new WaitForSeconds(1.5f);
						}
					}
				}
			}
		}

		/// <summary>
		/// Rows 0 to 2 of each column's data get the previous symbols and rows 3 to 5 the new ones,
		/// read three per column from result in column order; GameDatas then holds the new symbols.
		/// Then, for each row of column 0, it walks columns 1 to 4 and collects matching cells
		/// until a column has none.
		/// </summary>
		private void GameResultChain(PBPairInt[] result)
		{
			WinChain.Clear();
			PBPairInt[] array = result;
			int num = 0;
			for (int i = 0; i < ScrooViews.Length; i++)
			{
				for (int j = 0; j < 3; j++)
				{
					ScrooViews[i].datas[j].lie = i;
					ScrooViews[i].datas[j].data = GameDatas[i,j];
				}
				for (int j = 3; j < 6; j++)
				{
					ScrooViews[i].datas[j].lie = i;
					ScrooViews[i].datas[j].data = array[num].value;
					GameDatas[i, j-3] = array[num].value;
					num++;
				}
			}
			// GameDatas.Rank is 2, so i runs 0, 1, 2: one pass per row of column 0.
			for (int i = 0; i <= GameDatas.Rank; i++)
			{
				List<List<int>> list = new List<List<int>>();
				for (int j = 1; j < GameDatas.GetLength(0); j++)
				{
					int[] array2 = new int[3] { GameDatas[j, 0], GameDatas[j, 1], GameDatas[j, 2] };
					List<int> list2 = Cheeck(GameDatas[0, i], array2, j);
					if (list2.Count > 0)
					{
						list.Add(list2);
						if (j == GameDatas.GetLength(0) - 1)
						{
							List<List<int>> list3 = new List<List<int>>();
							GetPermutation(list, ref list3);
							WinChain.Add(i, list3);
						}
					}
					else
					{
						// A win needs at least two matching columns after column 0, three in all;
						// otherwise the row gives no chain.
						if (list.Count < 2)
						{
							break;
						}
						// Example: column 0 row 1 holds 4, column 1 matches rows 0 and 2 (cells 3,
						// 5), column 2 matches row 1 (cell 7) and column 3 has none. list is
						// [[3,5],[7]], giving chains [3,7] and [5,7] under key 1.
						List<List<int>> list4 = new List<List<int>>();
						GetPermutation(list, ref list4);
						WinChain.Add(i, list4);
						break;
					}
				}
			}
		}

		/// <summary>
		/// Builds the cartesian product of alldata, taking one element per inner list and recursing
		/// once per index. Trace [[3,5],[7,8]]: index 0 gives [3],[5]; index 1 adds 7 to both,
		/// appends copies [3],[5] and adds 8 to those, giving [3,7],[5,7],[3,8],[5,8]. An empty
		/// alldata leaves newlist empty.
		/// </summary>
		private void GetPermutation(List<List<int>> alldata, ref List<List<int>> newlist, int index = 0)
		{
			if (index == alldata.Count)
			{
				return;
			}
			if (index == 0)
			{
				for (int i = 0; i < alldata[index].Count; i++)
				{
					List<int> list = new List<int>();
					list.Add(alldata[index][i]);
					newlist.Add(list);
				}
			}
			else
			{
				// Snapshots the prefixes before extending them, so each later choice k gets fresh
				// copies of the unextended prefixes.
				int count = newlist.Count;
				List<List<int>> list2 = new List<List<int>>();
				for (int j = 0; j < newlist.Count; j++)
				{
					list2.Add(FuckCopy(newlist[j]));
				}
				for (int k = 0; k < alldata[index].Count; k++)
				{
					if (k > 0)
					{
						for (int l = 0; l < count; l++)
						{
							List<int> list3 = FuckCopy(list2[l]);
							newlist.Add(list3);
						}
					}
					// Choice k extends only the block from k*count onward, which holds the copies
					// just appended.
					for (int m = k * count; m < newlist.Count; m++)
					{
						newlist[m].Add(alldata[index][k]);
					}
				}
			}
			GetPermutation(alldata, ref newlist, ++index);
		}

		private List<T> FuckCopy<T>(List<T> list)
		{
			List<T> list2 = new List<T>();
			for (int i = 0; i < list.Count; i++)
			{
				T item = list[i];
				list2.Add(item);
			}
			return list2;
		}

		private List<int> Cheeck(int target, int[] array, int line)
		{
			List<int> result = new List<int>();
			for (int i = 0; i < array.Length; i++)
			{
				if (target == array[i] || (array[i] == 11 && target != 10))
				{
					result.Add(line * 3 + i);
				}
			}
			return result;
		}

		private IEnumerator ShowResultWinMoney(long gold, bool isfreegame=false,bool isfreegameaudio=false)
		{
			ShowWinAllIconResult();
			// The integer ratio of win to stake picks the tier. Stake 1000 and win 45000 give 45,
			// the type-1 big win; a ratio of 19 or less takes the small-win path.
			long num = gold / MoneyCost;
			if (isfreegame)
			{
				GameWinBigMoneyEffect((int)gold, 4);
				CSDAnimationController.PlayAnimation(CSAnimationState.WinBig);
				AlwaySingle<AudioManager>.Instance.PlayAloneSound("Game/CSD/Audio/csd_laughing2");
				yield return new WaitForSeconds(6f);
			}else if (num >= 100)
			{
				// In these branches isfreegame is false, so the effect types are 3, 2, 1 and 0
				// from the largest tier down.
				GameWinBigMoneyEffect((int)gold, (isfreegame == true) ? 4 : 3);
				CSDAnimationController.PlayAnimation(CSAnimationState.WinBig);
				AlwaySingle<AudioManager>.Instance.PlayAloneSound("Game/CSD/Audio/csd_laughing2");
				AlwaySingle<AudioManager>.Instance.PlayAloneSound("Game/CSD/Audio/sml_3");
				yield return new WaitForSeconds(6f);
			}
			else if (num >= 60)
			{
				GameWinBigMoneyEffect((int)gold, (isfreegame == true) ? 4 : 2);
				CSDAnimationController.PlayAnimation(CSAnimationState.WinBig);
				AlwaySingle<AudioManager>.Instance.PlayAloneSound("Game/CSD/Audio/csd_laughing2");
				AlwaySingle<AudioManager>.Instance.PlayAloneSound("Game/CSD/Audio/sml_3");
				yield return new WaitForSeconds(6f);
			}
			else if (num >= 40)
			{
				GameWinBigMoneyEffect((int)gold, (isfreegame == true) ? 4 : 1);
				CSDAnimationController.PlayAnimation(CSAnimationState.WinBig);
				AlwaySingle<AudioManager>.Instance.PlayAloneSound("Game/CSD/Audio/csd_laughing2");
				AlwaySingle<AudioManager>.Instance.PlayAloneSound("Game/CSD/Audio/sml_3");
				yield return new WaitForSeconds(6f);
			}
			else if (num >= 20)
			{
				GameWinBigMoneyEffect((int)gold, (isfreegame == true) ? 4 : 0);
				CSDAnimationController.PlayAnimation(CSAnimationState.WinBig);
				AlwaySingle<AudioManager>.Instance.PlayAloneSound("Game/CSD/Audio/csd_laughing2");
				AlwaySingle<AudioManager>.Instance.PlayAloneSound("Game/CSD/Audio/sml_3");
				yield return new WaitForSeconds(6f);
			}
			else
			{
				GameWinMoneyEffect((int)gold);
				CSDAnimationController.PlayAnimation(CSAnimationState.Win);
				AlwaySingle<AudioManager>.Instance.PlayAloneSound("Game/CSD/Audio/csd_laughing");
				// Free spins always use sml_2; otherwise a ratio of 0 to 2 uses sml_1, 3 to 10
				// uses sml_2 and 11 to 19 uses sml_3.
				if (isfreegameaudio)
				{
					AlwaySingle<AudioManager>.Instance.PlayAloneSound("Game/CSD/Audio/sml_2");
				}else if (num <= 2)
				{
					AlwaySingle<AudioManager>.Instance.PlayAloneSound("Game/CSD/Audio/sml_1");
				}
				else if (num <= 10 && num > 2)
				{
					AlwaySingle<AudioManager>.Instance.PlayAloneSound("Game/CSD/Audio/sml_2");
				}
				else if (num < 20 && num > 10)
				{
					AlwaySingle<AudioManager>.Instance.PlayAloneSound("Game/CSD/Audio/sml_3");
				}
				yield return new WaitForSeconds(1.5f);
			}
		}

		private void ShowWinAllIconResult()
		{
			// Flattens all chains into one list: each key followed by every cell of each of its
			// chains, so shared cells repeat. Key 1 with [3,7],[5,7] gives [1,3,7,5,7].
			List<int> list = new List<int>();
			using (Dictionary<int, List<List<int>>>.Enumerator enumerator = WinChain.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					KeyValuePair<int, List<List<int>>> current = enumerator.Current;
					list.Add(current.Key);
					for (int i = 0; i < current.Value.Count; i++)
					{
						for (int j = 0; j < current.Value[i].Count; j++)
						{
							list.Add(current.Value[i][j]);
						}
					}
				}
			}
			WinResult winResult = new WinResult();
			winResult.gold = 0;
			winResult.chain = list;
			GameSingle<CSDGameManager>.Instance.simpleDispatch("ShowWinResult", winResult);
		}

		/// <summary>
		/// Pays a chain of cout symbols of one icon as a fraction or multiple of MoneyCost,
		/// truncated to int: stake 500, icon 1 and a chain of three give 100. Any icon or count not
		/// listed returns -1.
		/// </summary>
		private int WinEveryResultMoeny(int icon, int cout)
		{
			switch (icon)
			{
				case 1:
					switch (cout)
					{
						case 3:
							return (int)(MoneyCost * 0.2);
						case 4:
							return (int)(MoneyCost * 0.6);
						case 5:
							return MoneyCost * 3;
					}
					break;
				case 2:
					switch (cout)
					{
						case 3:
							return (int)(MoneyCost * 0.2);
						case 4:
							return (int)(MoneyCost * 0.6);
						case 5:
							return MoneyCost * 3;
					}
					break;
				case 3:
					switch (cout)
					{
						case 3:
							return (int)(MoneyCost * 0.2);
						case 4:
							return (int)(MoneyCost * 0.8);
						case 5:
							return MoneyCost * 4;
					}
					break;
				case 4:
					switch (cout)
					{
						case 3:
							return (int)(MoneyCost * 0.2);
						case 4:
							return (int)(MoneyCost * 1.2);
						case 5:
							return MoneyCost * 4;
					}
					break;
				case 5:
					switch (cout)
					{
						case 3:
							return (int)(MoneyCost * 0.2);
						case 4:
							return (int)(MoneyCost * 1.2);
						case 5:
							return MoneyCost * 4;
					}
					break;
				case 6:
					switch (cout)
					{
						case 3:
							return (int)(MoneyCost * 0.6);
						case 4:
							return MoneyCost * 2;
						case 5:
							return MoneyCost * 8;
					}
					break;
				case 7:
					switch (cout)
					{
						case 3:
							return (int)(MoneyCost * 0.6);
						case 4:
							return MoneyCost * 4;
						case 5:
							return MoneyCost * 10;
					}
					break;
				case 8:
					switch (cout)
					{
						case 3:
							return (int)(MoneyCost * 0.6);
						case 4:
							return MoneyCost * 4;
						case 5:
							return MoneyCost * 10;
					}
					break;
				case 9:
					switch (cout)
					{
						case 3:
							return MoneyCost;
						case 4:
							return MoneyCost * 6;
						case 5:
							return MoneyCost * 12;
					}
					break;
			}
			return -1;
		}

		private void GameWinMoneyEffect(int gold)
		{
			// The local variable is captured by the callbacks below. The effect pops in over 0.5
			// s, holds for 1 s (a scale to one used as a timer), shrinks over 0.5 s and then
			// destroys itself.
			GameObject WinMoneyEffect = Object.Instantiate(ResourceManager.LoadABGameObject("Game/CSD/Prefabs/CSDWinMoney"));
			WinMoneyEffect.transform.SetParent(GameRootTransform);
			WinMoneyEffect.transform.localScale = Vector3.zero;
			WinMoneyEffect.transform.eulerAngles = Vector3.zero;
			WinMoneyEffect.transform.localPosition = new Vector3(-205f, 22f, 0f);
			Tweener tweener = WinMoneyEffect.transform.DOScale(Vector3.one, 0.5f);
			tweener.SetEase(Ease.OutBack);
			tweener.onComplete = delegate
			{
				WinMoneyEffect.transform.DOScale(Vector3.one, 1f).onComplete = delegate
				{
					Tweener tweener2 = WinMoneyEffect.transform.DOScale(Vector3.zero, 0.5f);
					tweener2.SetEase(Ease.InBack);
					tweener2.onComplete = delegate
					{
						Object.Destroy(WinMoneyEffect);
					};
				};
			};
			WinMoneyEffect.transform.GetComponent<UIEffect>().StartJumpToTarget(gold, "#0.00", 0.65f, null);
		}
		
		private void GameWinBigMoneyEffect(int gold,int type) 
		{
			// The big effect is stored in the field and placed at the root's origin; CSDWinMoney
			// receives the amount and the tier type.
			WinMoneyEffect = UnityEngine.Object.Instantiate(ResourceManager.LoadABGameObject("Game/CSD/Prefabs/CSDWinBigMoney"));
			WinMoneyEffect.transform.SetParent(GameRootTransform);
			WinMoneyEffect.transform.localScale = Vector3.one;
			WinMoneyEffect.transform.eulerAngles = Vector3.zero;
			WinMoneyEffect.transform.localPosition = Vector3.zero;
			WinMoneyEffect.GetComponent<CSDWinMoney>().SetParticleSystem(gold,type);
		}
	}
}
