/*
 * Holds references to the result-screen labels and a stage result; Start is empty, so nothing here
 * fills them.
 */
using UnityEngine;

public class RHResultUI : MonoBehaviour {
    
    public UILabel scoreLabel;
    public UILabel maxComboLabel;
    public UILabel perfectLabel;
    public UILabel greatLabel;
    public UILabel goodLabel;
    public UILabel badLabel;
    public UILabel mixxLabel;
    public UILabel coinLabel;
    public UILabel xpLabel;
    public STAGE_RESULT result;
	// Use this for initialization
	void Start () {
        
    }
}
