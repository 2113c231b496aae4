/*
 * Grows this object at every 20th combo using the sizes in gradeScale, and returns it to its
 * starting size when the combo drops to one or less.
 */
using UnityEngine;

public class RHComboGradeScale : MonoBehaviour
{
	public Cani aniMgr;
	public float[] gradeScale;
	protected float scaleOrigin;
	protected int comboGrade;

	// Use this for initialization
	void Start ()
	{
		if(aniMgr == null)
		{
			aniMgr = GameObject.Find("AniManager").GetComponent<Cani>();
		}

		aniMgr.ComboDelegate += OnCombo;
		scaleOrigin = transform.localScale.x;
	}

	protected void OnCombo(int combo)
	{
		ChangeScale(combo);
	}

	protected void ChangeScale(int combo)
	{
		if(combo > 1)
		{
			if(combo%20 == 0)
			{
				// Combo 20 applies gradeScale[0] and 40 applies gradeScale[1]; once comboGrade
				// passes the array end, the scale stays as it is. Only the x of the original scale
				// is kept, and z is set to 1.
				transform.localScale = comboGrade<gradeScale.Length? new Vector3(gradeScale[comboGrade],gradeScale[comboGrade],1):transform.localScale;
				comboGrade++;
			}
		}	
		else
		{
			transform.localScale = new Vector3(scaleOrigin,scaleOrigin,1);
			comboGrade = 0;
		}

	}
}
