/*
 * Developer tool whose buttons read the inventory helper, turn its item counts and good-luck state
 * into form fields, and POST them to a local store endpoint. A third button POSTs only the user ID
 * to the get endpoint. POST builds the form and starts WaitForRequest, which waits for the reply
 * and, on success, logs it and passes the text to NetworkResultParse.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using Melmemex.Maincore.Helpers;
using Melmemex.Item;

public class RH_DEV_POST : MonoBehaviour
{
    private RHSMainManager mainMgr = null;

    string url = "127.0.0.1:11080/itemInventory/Store";
    string geturl = "127.0.0.1:11080/itemInventory/Get";

    string nameFiled = string.Empty;

    void OnGUI()
    {
        if (mainMgr == null)
        {
            mainMgr = RHSMainManager.Instance;
        }

        if (GUILayout.Button("send"))
        {
            var dict = new Dictionary<string, string>();

            dict["userID"] = "tester@mail.example";
            // The inventory helper is looked up again on every click.
            var invenMgr = mainMgr.maincoreHelper.GetHelperComponent<RH_Inventory>();
            foreach (ITEM_EFFECT_TYPE itemType in invenMgr.itemInventoryDict.Keys)
            {
                // One form field per item effect type, named after the enum value and holding its
                // count as text.
                dict[itemType.ToString()] = invenMgr.itemInventoryDict[itemType].count.ToString();
            }

            // The "send" button encodes good luck as "True"/"False" under hasGoodLuck, with an
            // empty goodLuckType when there is none.
            if (invenMgr.haveGoodLuckItem)
            {
                dict["hasGoodLuck"] = "True";
                dict["goodLuckType"] = invenMgr.goodLuckItemEffect.ToString();
            }
            else
            {
                dict["hasGoodLuck"] = "False";
                dict["goodLuckType"] = string.Empty;
                
            }

            // coin and lp are always sent as "0" by both send buttons.
            dict["coin"] = "0";
            dict["lp"] = "0";

            POST(url, dict);
        }

        if (GUILayout.Button("Newsend"))
        {
            var dict = new Dictionary<string, string>();

            var invenMgr = mainMgr.maincoreHelper.GetHelperComponent<RH_Inventory>();

            dict["userID"] = "tester@mail.example";
            // "Newsend" uses "Default" as the type when no good-luck item is held, and further
            // down encodes the flag as "1"/"0" under GoodLuck.
            dict["goodLuckType"] = invenMgr.haveGoodLuckItem ? invenMgr.goodLuckItemEffect.ToString() : "Default";

            foreach (ITEM_EFFECT_TYPE itemType in invenMgr.itemInventoryDict.Keys)
            {
                dict[itemType.ToString()] = invenMgr.itemInventoryDict[itemType].count.ToString();
            }

            dict["GoodLuck"] = invenMgr.haveGoodLuckItem ? "1" : "0";

            dict["coin"] = "0";
            dict["lp"] = "0";

            POST(url, dict);
        }

        if (GUILayout.Button("get"))
        {
            var dict = new Dictionary<string, string>();

            dict["userID"] = "tester@mail.example";
            POST(geturl, dict);
        }
        
    }

    /// <summary>
    /// Returns the WWW object at once, while the wait runs as a coroutine on this component, so
    /// deactivating or destroying the GameObject stops the wait.
    /// </summary>
    public WWW POST(string url, Dictionary<string, string> contentsDict)
    {
        WWWForm form = new WWWForm();
        foreach(var pair in contentsDict)
        {
            form.AddField(pair.Key, pair.Value);
        }

        WWW www = new WWW(url, form);
        StartCoroutine(WaitForRequest(www));

        return www;
    }

    IEnumerator WaitForRequest(WWW www)
    {
        // Yielding a WWW suspends the coroutine until the request completes.
        yield return www;

        // Only a reply with no error is parsed, and the parsed dictionary is discarded here.
        if (www.error == null)
        {
            Debug.Log("WWW OK!" + www.text);
            NetworkResultParse(www.text);
        }
        else
        {
            Debug.Log("WWW Error" + www.error);
        }
    }

    /// <summary>
    /// Splits the reply into records on '#', dropping empty records, and each record into key and
    /// value on '^', so "coin^10#lp^5#goodLuckType^#" yields {coin: "10", lp: "5", goodLuckType: ""}.
    /// A repeated key keeps its last value.
    /// </summary>
    public Dictionary<string, string> NetworkResultParse(string resultStr)
    {
        var retDict = new Dictionary<string, string>();

        char[] deli1 = { '#' };
        char[] deli2 = { '^' };
        var records = resultStr.Split(deli1, System.StringSplitOptions.RemoveEmptyEntries);
        foreach (string record in records)
        {
            var keyValue = record.Split(deli2, System.StringSplitOptions.None);

            retDict[keyValue[0]] = keyValue[1];
        }

        // Requires the reply to contain a "coin" key, since the indexer throws if it is missing.
        Debug.Log(retDict["coin"]);

        return retDict;
    }
}
