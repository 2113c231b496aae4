/*
 * Switches off the assigned box collider once a signal message arrives.
 */
using UnityEngine;

public class RHUtil_DisableAfterClick : MonoBehaviour {

    public BoxCollider target;

    public void OnSignal() {
        target.enabled = false;
    }
}
