/*
 * Empty component that is listed in the Add Component menu under a Debug PathTest entry and does
 * nothing at runtime.
 */
using UnityEngine;

using Melmemex.Maincore;

[AddComponentMenu("Melmemex/Debug/PathTest")]
public class RHPathTest : MonoBehaviour {

	// Use this for initialization
	void Start ()
    {
	}
	
	// Update is called once per frame
    void Update()
    {

	}
}
