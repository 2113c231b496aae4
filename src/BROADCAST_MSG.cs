/*
 * Holds method names used with BroadcastMessage; each string must exactly match a receiver
 * method's name, such as OnCoinDrop in RHCoinDrop.
 */
using UnityEngine;
public static class BROADCAST_MSG {
	public static string intro = "OnIntro";
	public static string sceneChange = "OnSceneChange";
	public static string sceneChangeEnd = "OnSceneChangeEnd";
	public static string stageClear = "OnStageClear";
	public static string retire = "OnRetire";
	
	public static string fever = "OnFever";
	public static string feverEnd = "OnFeverEnd";

	public static string noteEnd = "OnNoteEnd";

	public static string fadeOut = "OnFadeOut";
	public static string coinDrop = "OnCoinDrop";
}
