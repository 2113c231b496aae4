/*
 * Instantiates the saver prefab only if no object tagged DataSaver exists yet.
 */
using UnityEngine;

public class RHUtil_DataSaverLoader : MonoBehaviour 
{
	public GameObject dataSaverPrefeb;
	
	void Awake () 
	{
		if(GameObject.FindGameObjectWithTag("DataSaver") == null)
		{
			Instantiate (dataSaverPrefeb);
		}
	}
}
