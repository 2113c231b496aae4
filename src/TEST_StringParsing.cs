/*
 * Strips every "(^ ... ^)" block out of a string and logs each removed block and the remaining
 * text; Start runs it once on testStr.
 */
using UnityEngine;
using System.Collections.Generic;

public class TEST_StringParsing : MonoBehaviour {
    public UILabel targetLable;

    string testStr = "test (^ CoinSpend | this is : option ^) hehe. (^ LPEarn ^)two.";

	// Use this for initialization
	void Start () {
        string str = ParseDataValueString(this.testStr);
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    public static string ParseDataValueString(string str, string[] option = null)
    {
        string rtn = string.Empty;
        bool debugFlag = false;

        // Each pass removes the first "(^" block up to the first "^)"; for "a(^x^)b", beginIdx is
        // 1 and endIdx is 4, so the length is 4-1+2=5, which cuts "(^x^)" and leaves "ab".
        while (str.Contains("(^"))
        {
            List<string> list = new List<string>();
            int beginIdx = str.IndexOf("(^");
            int endIdx = str.IndexOf("^)");
            string commandStr = str.Substring(beginIdx, endIdx - beginIdx + 2);
            str = str.Remove(beginIdx, endIdx - beginIdx + 2);


            Debug.Log(commandStr);
            Debug.Log(str);
        }


        // Returns the input with every block removed.
        return str;
    }
}
