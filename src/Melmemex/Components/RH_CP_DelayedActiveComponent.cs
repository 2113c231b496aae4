/*
 * Keeps the listed components disabled each time this object is enabled, then enables them after
 * delayTime. When ingnoreTimeScale is false, the delay uses a scaled-time Invoke. When it is true,
 * Update compares real time since startup instead, so a paused timeScale does not hold it back.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Melmemex.Components
{
    /// <summary>
    /// 이 컴포넌트를 생성시킨 이후 UI 디자인을 위해 활성화 시킬 수 없었던 컴포넌트들을 활성시키는 컴포넌트.
    /// </summary>
    [AddComponentMenu("Melmemex/Components/Delayed Active Component")]
    public class RH_CP_DelayedActiveComponent : MonoBehaviour
    {
        public float                            delayTime = 0.5f;
        public List<MonoBehaviour> targetComponent;
        public bool                             ingnoreTimeScale;

        /// <summary>
        /// Real-time stamp taken at enable. Update measures the delay from this value.
        /// </summary>
        private float                           startTime;

        private bool                            triggers;

// Use this for initialization
        void OnEnable()
        {
            // Disables the targets first, so every enable restarts the wait.
            ActiveTarget( false );

            triggers = false;
            startTime = Time.realtimeSinceStartup;

            // 딜레이 타임이 오브젝트를 활성화 시킨 시간부터 0.5초 이후 활성되는데,
            // 대기 기간을 에즈당해서 대기해야 한다면.
            // 문제가 발생함. 왜냐하면 대기 기간에 따라 UI 의 움직임이 굉장히 느려져서 표현됨.
            // 첫 화면은 1.8초 딜레이 이기 때문에.
            // 여기 초기에 딜레이가 완료되지 않도록 하면.
            // 1.8 초 대기 이후 0.5 초가 대기하여 총 재생 시간이 2.3 초로 표현 되는 문제가 발생함.
            // 그래서 이 변수가 true 일때는 delay 를 적용하지 못하게 함.
            if ( !ingnoreTimeScale )
            {
                Invoke ("ActiveTarget", delayTime);
            }
        }

        void Update ()
        {
            // !!!주의사항!!!:
            // 고정된 Delay 시간이 지나야 함.
            // 1. 조건 1 true, 조건 2 true  -> delay 적용.
            // 2. 조건 1 true, 조건 2 false -> delay 적용 안함 잘못된 결과 도출.
            if ( ingnoreTimeScale && !triggers && ( Time.realtimeSinceStartup - startTime >= delayTime ) )
            {
                ActiveTarget( true );
                triggers = true;
            }
        }

        /// <summary>
        /// Parameterless overload, because Invoke calls the method by name with no arguments.
        /// </summary>
        private void ActiveTarget ()
        {
            ActiveTarget( true );
        }

        private void ActiveTarget ( bool activeState )
        {
            foreach ( MonoBehaviour com_t in targetComponent )
            {
                ( com_t ).enabled = activeState;
            }
        }
    }
}
