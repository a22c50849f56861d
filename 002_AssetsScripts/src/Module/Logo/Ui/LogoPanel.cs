/*
 * Logo screen panel whose only job is to copy LogoMananger.LogoString into its text field when it
 * starts.
 */
using Assets.Scripts.Core.UI;
using Assets.Scripts.Module.Logo.Manager;
using Assets.Scripts.Module.Tool;
using UnityEngine;
using UnityEngine.UI;
namespace Assets.Scripts.Module.Logo.Ui
{
    public class LogoPanel : NBasePanel
    {
        public Text TextString;


        protected override void OnStart()
        {
            
            TextString.text = AlwaySingle<LogoMananger>.Instance.LogoString;
        }

        protected override void OnInit()
        {
        }

        protected override void OnRemove()
        {
           
        }
    }
}
