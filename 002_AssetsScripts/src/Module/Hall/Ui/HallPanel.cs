/*
 * The hall's root panel; OnStart, OnInit and OnRemove are all empty, so it adds nothing to
 * NBasePanel.
 */
using Assets.Scripts.Core.UI;
using Assets.Scripts.Module.Common.Manager;




namespace Assets.Scripts.Module.Hall.Ui
{
    public class HallPanel : NBasePanel
    {
        protected override void OnStart()
        {
            
        }

        protected override void OnInit()
        {
            
        }

        protected override void OnRemove()
        {
            
        }
    }
}
