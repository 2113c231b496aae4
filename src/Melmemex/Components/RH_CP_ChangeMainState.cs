/*
 * Starting from Start and after delay seconds, sets the main manager's mainState to targetState,
 * which defaults to LOBBY, and then destroys its own game object.
 */
using UnityEngine;

namespace Melmemex.Components
{
	/// <summary>
	/// 시퀸스 애니메이션으로 재생되어야하는 씬에서 컴포넌트로 추가 되어질때.<br />
	/// 애니메이션 재생 후 리절트 씬등 콜백이 필요해질때.
	/// </summary>
    [AddComponentMenu("Melmemex/Game Core/Change MainManager State")]
    public class RH_CP_ChangeMainState : MonoBehaviour
    {
        public float	delay;

        public MAIN_STATE targetState = MAIN_STATE.LOBBY;
		
		void				Start()
		{
			// 씬이 로딩될때. 시퀸스 애니메이션 시작.
			// 시퀸스 애니메이션이 종료가 되는 시점에
			// 메인 스테이트를 바꾼다.
			Invoke("ChangeMainState", delay);
		}
		
		void 				ChangeMainState()
		{
			// 여기서 메인 스테이트를 바꾸면, LifeApplication 의 Update 에 있는 로직이 실행 된다.
			// 해당 컴포넌트를 들고 있는 오브젝트는 페이드 오프 시키는 Quad Object 이다. 
			// 페이드 오프 시키는 Quad 만 보이고, 3D 월드 공간에서는 아무런것도 보이지 않는다.
			// 그런 상황에서 뒷 트랜지션을 실행 시키기 위해 이 컴포넌트를 호출한다.
			RHSMainManager.Instance.mainState					= targetState;
				
			// 컴포넌트 삭제시킨다.
			// 배치했던 페이드 오프 시키는 3D 오브젝트를 씬 이벤트가 끝나고 나서 파괴한다.
			Destroy(this.gameObject);	
		}
    }
}
