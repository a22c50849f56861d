/*
 * Plain data holder for one item, carrying a single content string.
 */
using UnityEngine;

namespace Assets.Scripts.Module.Common.Manager
{
    public class PhpContentItem
    {
        public string content;
    }
}
