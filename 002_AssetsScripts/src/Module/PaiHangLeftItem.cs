using Assets.Scripts.Core.UI;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.Module
{
    /// <summary>
    /// Empty behaviour; the rank list rows use PaiHangRightItem.
    /// </summary>
    public class PaiHangLeftItem : MonoBehaviour
    {
        // Use this for initialization
        private void Start()
        {
        }

        // Update is called once per frame
        private void Update()
        {
        }
    }
}
