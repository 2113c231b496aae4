/*
 * Timeline event that instantiates a prefab once when fired and does nothing per frame. A missing
 * prefab logs a message and spawns nothing.
 */
using UnityEngine;

[USequencerEvent("Spawn/Spawn Prefab")]
[USequencerFriendlyName("Spawn Prefab")]
public class USSpawnPrefabEvent : USEventBase {
	public GameObject spawnPrefab;
	public Transform spawnTransform;
	
	public USSpawnPrefabEvent() {	
	}
	
	public override void FireEvent() {
		if (!spawnPrefab) {
			Debug.Log("Attempting to spawn a prefab, but you haven't given a prefab to the event from USSpawnPrefabEvent::FireEvent");
			return;
		}	
		// Without a spawn transform, the copy appears at the world origin with identity rotation.
		// The spawned instance is not stored or parented.
		if (spawnTransform) {
			GameObject.Instantiate(spawnPrefab, spawnTransform.position, spawnTransform.rotation);
		} else {
			GameObject.Instantiate(spawnPrefab, Vector3.zero, Quaternion.identity);			
		}		
	}

	public override void ProcessEvent (float deltaTime){ 
	}
}
