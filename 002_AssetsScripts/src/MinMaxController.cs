/*
 * Drives a quantity picker: three buttons step the current count down, up or straight to the
 * maximum, kept within 1 to max by the handlers, and a label shows current/max. Awake wires the
 * click listeners and starts with StartNum as the maximum and 1 as the current count, and Fill can
 * be called later to change both.
 */
using DG.Tweening;
using foundation;
using UnityEngine;
using UnityEngine.UI;

public class MinMaxController : MonoBehaviour
{
    public Button BtnSub;
    public Button BtnAdd;
    public Button BtnMax;
    public Text TextNum;

    public int StartNum;

    private int _currentNum;
    private int _maxNum;

    private void Awake()
    {
        EventDispatcher.GetClick(BtnSub.gameObject).addEventListener("PointerClick", OnClickSub);
        EventDispatcher.GetClick(BtnAdd.gameObject).addEventListener("PointerClick", OnClickAdd);
        EventDispatcher.GetClick(BtnMax.gameObject).addEventListener("PointerClick", OnClickMax);
        Fill(StartNum);
    }

    public int CurrentNumber { get { return _currentNum; } }

    public int MaxNumber { get { return _maxNum; } }

    public void Fill(int max,int current = 1)
    {
        _maxNum = max;
        _currentNum = current;
        RefreshText();
    }

    private void RefreshText()
    {
        // For example, current 3 and max 10 shows 3/10.
        TextNum.text = string.Format("{0}/{1}", _currentNum, _maxNum);
    }

    private void OnClickMax(EventX obj)
    {
        if (_currentNum >= _maxNum)
            return;
        _currentNum = _maxNum;
        RefreshText();
    }

    private void OnClickAdd(EventX obj)
    {
        if (_currentNum >= _maxNum)
            return;
        _currentNum++;
        RefreshText();
    }

    private void OnClickSub(EventX obj)
    {
        // Stops at 1, so the buttons never take the count below one.
        if (_currentNum <= 1)
            return;
        _currentNum--;
        RefreshText();
    }

    private void Update()
    {

    }

}
