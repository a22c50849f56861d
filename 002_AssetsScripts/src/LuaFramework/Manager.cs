/*
 * Base class for the framework managers, giving each subclass lazy, cached access to the others
 * through AppFacade. Each property looks its manager up by the string key Main.Start registered it
 * under and keeps the result, so later reads skip the lookup. A null result is not cached and is
 * looked up again on the next read.
 */
using UnityEngine;
using Assets.Scripts.Manager;
using Assets.Scripts.Core.UI;
using Assets.Scripts.Module.Login.Mananger;
using Assets.Scripts.Core.Register;

namespace LuaFramework
{
    public class Manager : MonoBehaviour
    {
        AppFacade m_Facade;
        LuaManager m_LuaMgr;
        ResManager m_ResMgr;
        ViewManager m_ViewMgr;
        PollingManager m_PollingMgr;
        HotfixManager m_HotfixMgr;
        VersionManager m_VersionMgr;
        /// <summary>
        /// Caches AppFacade.Instance on first read so subclasses reach the facade without repeated
        /// singleton access.
        /// </summary>
        protected AppFacade facade
        {
            get
            {
                if (m_Facade == null)
                {
                    m_Facade = AppFacade.Instance;
                }

                return m_Facade;
            }
        }

        protected LuaManager LuaManager
        {
            get
            {
                if (m_LuaMgr == null)
                {
                    // The key must equal the one passed to AddManager; a mismatch leaves this
                    // returning null on every read.
                    m_LuaMgr = facade.GetManager<LuaManager>("LuaManager");
                }
                return m_LuaMgr;
            }
        }

        protected ResManager ResManager
        {
            get
            {
                if (m_ResMgr == null)
                {
                    m_ResMgr = facade.GetManager<ResManager>("ResManager");
                }
                return m_ResMgr;
            }
        }

        protected ViewManager ViewManager
        {
            get
            {
                if (m_ViewMgr == null)
                {
                    m_ViewMgr = facade.GetManager<ViewManager>("ViewManager");
                }
                return m_ViewMgr;
            }
        }

        protected PollingManager PollingManager
        {
            get
            {
                if (m_PollingMgr == null)
                {
                    m_PollingMgr = facade.GetManager<PollingManager>("PollingManager");
                }
                return m_PollingMgr;
            }
        }

        protected HotfixManager HotfixManager
        {
            get
            {
                if (m_HotfixMgr == null)
                {
                    m_HotfixMgr = facade.GetManager<HotfixManager>("HotfixManager");
                }
                return m_HotfixMgr;
            }
        }

        protected VersionManager VersionManager
        {
            get
            {
                if (m_VersionMgr == null)
                {
                    // The key here is "Version", not the type name, so it differs from the pattern
                    // the other properties follow.
                    m_VersionMgr = facade.GetManager<VersionManager>("Version");
                }
                return m_VersionMgr;
            }
        }
    }
}
