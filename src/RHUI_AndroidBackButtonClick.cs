using UnityEngine;

/// Title      : RHUI_AndroidBackButtonClick
/// Description: Android 기기의 하드웨어 Back 버튼을 눌렀을 때 메시지 이벤트를 발생시키는 클래스로 NGUI의 UIButton을 대체할 수 있습니다.
[AddComponentMenu("Melmemex/UI/Android Back Button Receiver")]
public class RHUI_AndroidBackButtonClick : MonoBehaviour
{
	//================================================================================================================
	public	bool	touchCheck	= true;
	public	string	OnEventMessage = "OnClick";
	//================================================================================================================
	void Update()
	{
		if( collider == null )
			return;
		
		if( Input.GetKeyDown( KeyCode.Escape ) && Time.timeScale != 0 )
		{
			
			if( touchCheck )
			{
				if( IsThisObjectClicked() )
					gameObject.SendMessage( OnEventMessage );
			}
			else
				gameObject.SendMessage( OnEventMessage );
		}
	}
	
	/// Description : RayCast를 통해 현재 오브젝트가 선택 되었는 지를 확인합니다.
	bool IsThisObjectClicked()
	{
		Vector3 rayOrigin = transform.position;
		rayOrigin.z		-= 5.0f;
		
		Ray ray			= new Ray( rayOrigin, Vector3.forward );
		RaycastHit hit;
		int defaultLayerMask	= 1;
		
		if( Physics.Raycast( ray, out hit, 100, ~defaultLayerMask ) )
		{
			if( hit.collider != null )
				return (hit.collider == collider);
		}
		
		return false;
	}
}
