using UnityEngine;

public class PropertyTest : MonoBehaviour {
	
    [SerializeField, Range(-10, 10)]
	private int tempInt;
	public int TempInt {get; set;}
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
