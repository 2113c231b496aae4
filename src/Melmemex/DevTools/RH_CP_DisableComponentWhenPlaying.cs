/*
 * In Awake, disables every listed behaviour and deactivates every listed object whenever the main
 * manager's gameState is anything other than NOT_IN_GAMEPLAY. When gameState is NOT_IN_GAMEPLAY,
 * it leaves them untouched.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Melmemex.DevTools
{
    /// <summary>
    /// 게임 실행시 비활성 되어야할 컴포넌트.
    /// </summary>
    [AddComponentMenu("Melmemex/DevTools/Disable Component When Playing")]
    public class RH_CP_DisableComponentWhenPlaying : MonoBehaviour
    {
        public List<Behaviour> targetComponents;
        public List<GameObject> targetGameObjects;

// Use this for initialization
        void Awake ()
        {
            // The check runs once, in Awake, so later gameState changes are not applied.
            // RHSMainManager.Instance must already be available when this object wakes.
            if ( RHSMainManager.Instance.gameState != GAME_STATE.NOT_IN_GAMEPLAY )
            {
                foreach ( Behaviour bh_t in targetComponents )
                {
                    bh_t.enabled = false;
                }

                foreach ( GameObject obj_t in targetGameObjects )
                {
                    obj_t.SetActive( false );
                }
            }
        }
    }
}
