using UnityEngine;

public class PropertyTest : MonoBehaviour {
	
    [SerializeField, Range(-10, 10)]
	private int tempInt;
	public int TempInt {get { return tempInt; } set { tempInt = value; }}
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
