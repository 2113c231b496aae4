/*
 * Component holding an inspector-assigned array of shaders.
 */
using UnityEngine;

// 로딩이 완료된 셰이더를 갖고 있는 오브젝트.
public class RH_ShaderHolder : MonoBehaviour {
	public Shader[]			list;
}
