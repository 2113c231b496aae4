using UnityEngine;

/// <summary>
/// Check UI components enable in debug mode
/// </summary>
[AddComponentMenu("Melmemex/Debug/Debug GameObject Enabler")]
public class RHUI_DebugEnabler : MonoBehaviour
{
	public GameObject[] targetComponents;
	
	private void Awake()
	{
		
	}
}
