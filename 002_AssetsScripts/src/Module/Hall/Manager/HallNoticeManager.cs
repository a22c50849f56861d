/*
 * Loads the hall notice list from the web API and keeps the parsed response so the UI can read it
 * later. SendHallNotice builds a PhpLoader for WebUrl + "/api/index/bulletin" and sends it. When
 * the response code is 200 it dispatches HallNoticeEvent.RefreshNotice; otherwise it shows the
 * server's message. GetNoticePhpList returns the data array from the most recent loader. PhpNotice
 * and PhpNoticeData describe the shape of that response.
 */
using Assets.Scripts.Core.Common;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Manager;
using Assets.Scripts.Module.Hall.Event;
using Assets.Scripts.Module.Tool;

namespace Assets.Scripts.Module.Hall.Manager
{
    public class PhpNotice
    {
        public int code;
        public string msg;
        public PhpNoticeData[] data;
    }
    
    public class PhpNoticeData
    {
        public string MContent;
    }
    
    public class HallNoticeManager : AlwaySingle<HallNoticeManager>
    {
        /// <summary>
        /// Replaced on each SendHallNotice call, so GetNoticePhpList always reads from the most
        /// recent request.
        /// </summary>
        private PhpLoader<PhpNotice> bxn;
        public PhpLoader<PhpNotice> NoticePhp
        {
            get
            {
                return bxn;
            }
            private set
            {
                bxn = value;
            }
        }

        protected override bool MyDontDestroyOnLoad
        {
            get
            {
                return true;
            }
        }
        
        protected override void Init()
        {
        }

        protected override void OnReset()
        {
        }

        public PhpNoticeData[] GetNoticePhpList()
        {
            // Returns null both before any request is made and before the loader has any parsed
            // data.
            if (NoticePhp == null || NoticePhp.PhpLoaderData == null)
                return null;
            return NoticePhp.PhpLoaderData.data;
        }
        
        public void SendHallNotice()
        {
            string url = AppConfig.WebUrl + "/api/index/bulletin";
            NoticePhp = new PhpLoader<PhpNotice>(url,
                () =>
                {
                    // A code other than 200 shows the server's msg and skips the dispatch, so
                    // listeners are notified only on success.
                    if (NoticePhp.PhpLoaderData.code != 200)
                    {
                        UGUITool.ShowSingleMessage(NoticePhp.PhpLoaderData.msg);
                        return;
                    }
                    
                    simpleDispatch(HallNoticeEvent.RefreshNotice);
                },false,false,null,SendHallNotice);
            NoticePhp.SendPhpUrl();
        }
    }
}
