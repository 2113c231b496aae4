/*
 * In Awake, deactivates its object when enableWhenDebugModeOnly is true and activates it when
 * false. The outcome depends only on that flag.
 */
using UnityEngine;

namespace Melmemex.DevTools
{
    /// <summary>
    /// 디버그 모드에서만 작동 되는 옵션.
    /// </summary>
    [AddComponentMenu("Melmemex/DevTools/Debug Mode Only")]
    public class RH_CP_DEBUG_DebugOnly : MonoBehaviour
    {
        public bool enableWhenDebugModeOnly = true;

        void Awake ()
        {
            gameObject.SetActive( !enableWhenDebugModeOnly );
        }
    }
}
