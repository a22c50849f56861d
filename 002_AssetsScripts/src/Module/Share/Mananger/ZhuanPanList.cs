/*
 * Plain data shapes for JSON replies. Two generic envelopes carry code, msg and data, holding
 * either a single value or an array. The other types hold: an award list, a remaining chance
 * count, a winner list, and a lottery result with awardId and chanceNum.
 */
using UnityEngine;

namespace Assets.Scripts.Module.Share.Mananger
{
    public class ZhuanPanList<T>
    {
        public int code;
        public string msg;
        public T data;
    }
    
    /// <summary>
    /// Same envelope as ZhuanPanList&lt;T&gt;, but data is an array; ShareMananger parses the share
    /// report reply as ZhuanPanList_&lt;string&gt;.
    /// </summary>
    public class ZhuanPanList_<T>
    {
        public int code;
        public string msg;
        public T[] data;
    }

    public class ShareList
    {
    }

    public class ZhuanPanList
    {
        public ZhuanPanItem[] awards;
    }

    public class ZhuanPanItem
    {
        public int id;
        public string title;
        public string imageUrl;
    }

    public class ZhuanNumber
    {
        public int chanceNum;
    }

    public class ZhuanPanWinning
    {
        public ZhuanPanWinningItem[] list;
    }

    public class ZhuanPanWinningItem
    {
        public string userName;
        public string awardDesc;
        /// <summary>
        /// ctime stays a string and is not parsed into a date here.
        /// </summary>
        public string ctime;
    }

    public class ZhuanPanRequestForLottery
    {
        public int code;
        public string msg;
        public ZhuanPanRequestForLotteryData data;
    }

    public class ZhuanPanRequestForLotteryData
    {
        public int awardId;
        public int chanceNum;
    }
}
