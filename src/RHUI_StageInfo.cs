/*
 * Holds the current stage as static state shared across the UI, starting at Default.
 */
using UnityEngine;

public class RHUI_StageInfo {
	
	private static STAGE_STATE currentStage = STAGE_STATE.Default;
    public static STAGE_STATE CurrentStage {
        get {
            return currentStage;
        }
        set {
            currentStage = value;
        }
    }


}
