/*
 * Loads one localized XML text resource and splits it into lookup tables for dialogue scripts,
 * notices, question popups, item names and messages, good-luck item messages, achievement text
 * halves and tips. The constructor calls Initialize, which calls LoadStringInfo; that parses the
 * resource into a single XmlDocument and hands it to one parser per section, each of which
 * replaces its field wholesale. Each parser reads the first element carrying its section tag and
 * turns every child of it into one entry, converting the literal backslash-n pair into a newline
 * in most message text. The getters then read these tables, some filling placeholders like "(^
 * StageID ^)" with runtime values.
 */
using System.Collections.Generic;
using System.Xml;
using Melmemex.Item;
using Melmemex.DeviceSystem;
using UnityEngine;
using System;

[ExecuteInEditMode]
public class RHStringHandler
{
	/// <summary>
	/// Keyed by script id; each list keeps the order of the child lines under that script element.
	/// </summary>
	public Dictionary<int, List<DialogueInfo>> dialogueMessageDict = new Dictionary<int, List<DialogueInfo>>();
	public Dictionary<NOTICE_MESSAGE, string> noticeMessageDict = new Dictionary<NOTICE_MESSAGE, string>();
	public Dictionary<QUESTION_MESSAGE_TYPE, string> questionMessageDict = new Dictionary<QUESTION_MESSAGE_TYPE, string>();
	public Dictionary<ITEM_EFFECT_TYPE, string> itemNameDict = new Dictionary<ITEM_EFFECT_TYPE, string>();
	public Dictionary<ITEM_EFFECT_TYPE, string> itemMessageDict = new Dictionary<ITEM_EFFECT_TYPE, string>();
	public Dictionary<GOODLUCK_ITEM_EFFECT_TYPE, string> goodLuckItemMessageDict = new Dictionary<GOODLUCK_ITEM_EFFECT_TYPE, string>();
	/// <summary>
	/// Read only through GetAchievementString, which puts a number or nothing between the two
	/// halves.
	/// </summary>
	Dictionary<ACHIEVEMENT_TYPE, AchievementString> achievementMessages = new Dictionary<ACHIEVEMENT_TYPE, AchievementString>();
	public List<string> tipMessages = new List<string>();

	/// <summary>
	/// Tag names of the section elements; a parser only looks at the first element with its tag, so
	/// a repeated section is ignored.
	/// </summary>
	private class XmlTagNames
	{
		public const string noticeMessage = "MessageBox";
		public const string questionMessage = "QuestionPopup";
		public const string achievementMessage = "AchievementMessages";
		public const string tipMessage = "TipMessages";
		public const string dialogMessage = "Scripts";
		public const string itemString = "ItemString";
		public const string goodLuckItemString = "GoodLuckItemString";
		public const string itemName = "ItemNameString";
	}

	/// <summary>
	/// The two halves come from the attributes "frontString" and "endString".
	/// </summary>
	private struct AchievementString
	{
		public string frontStr;
		public string behindStr;
	}

	/// <summary>
	/// Parsing happens here, so the locale resource must be loadable before any instance is
	/// created.
	/// </summary>
	public RHStringHandler()
	{
		Initialize();
	}

	/// <summary>
	/// Calling it again reads whatever path CurrentLocaleStringPath holds at that moment and
	/// replaces every table rather than merging into it.
	/// </summary>
	public void Initialize()
	{
		LoadStringInfo(RHGameProperties.CurrentLocaleStringPath);
	}

	protected void LoadStringInfo(string path)
	{
		// Resources.Load returns null when nothing is at the path, so the next access to
		// resource.text would throw.
		TextAsset resource = Resources.Load<TextAsset>(path);
		XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.LoadXml(resource.text);

		// Each parser reads only the document, so their order does not change the result; if one
		// throws, the fields assigned before it hold new data and the rest keep old data.
		achievementMessages = ParseAchievementMessage(xmlDoc);
		tipMessages = ParseTipMessage(xmlDoc);
		dialogueMessageDict = ParseStringXml(xmlDoc);
		noticeMessageDict = ParseNoticeMessage(xmlDoc);
		questionMessageDict = ParseQuestionMessage(xmlDoc);
		itemMessageDict = ParseItemMessage(xmlDoc);
		goodLuckItemMessageDict = ParseGoodLuckItemMessage(xmlDoc);
		itemNameDict = ParseItemName(xmlDoc);
	}

	private Dictionary<ITEM_EFFECT_TYPE, string> ParseItemName(XmlDocument xmlDoc)
	{
		Dictionary<ITEM_EFFECT_TYPE, string> parsedString = new Dictionary<ITEM_EFFECT_TYPE, string> ();
		XmlNode dialogueRoot = xmlDoc.GetElementsByTagName (XmlTagNames.itemName) [0];

		XmlNodeList list = dialogueRoot.ChildNodes;
		for (int i=0; i<list.Count; i++)
		{
			// Enum.Parse accepts a member name or number and throws on anything else; a repeated
			// id overwrites the earlier entry through the indexer.
			ITEM_EFFECT_TYPE type = (ITEM_EFFECT_TYPE)System.Enum.Parse(typeof(ITEM_EFFECT_TYPE),  list[i].Attributes["id"].Value);
			// The assignment expression yields the message, so it is stored and logged in one
			// step; unlike the other message sections, names keep backslash-n as written.
			Debug.Log(parsedString[type] = list[i].Attributes["message"].Value);
		}

		return parsedString;

	}

	private Dictionary<ITEM_EFFECT_TYPE, string> ParseItemMessage(XmlDocument xmlDoc)
	{
		Dictionary<ITEM_EFFECT_TYPE, string> parsedString = new Dictionary<ITEM_EFFECT_TYPE, string> ();
		XmlNode dialogueRoot = xmlDoc.GetElementsByTagName (XmlTagNames.itemString) [0];

		XmlNodeList list = dialogueRoot.ChildNodes;
		for (int i=0; i<list.Count; i++)
		{
			ITEM_EFFECT_TYPE type = (ITEM_EFFECT_TYPE)System.Enum.Parse(typeof(ITEM_EFFECT_TYPE),  list[i].Attributes["id"].Value);
			string targetMsg = list[i].Attributes["message"].Value;
			// The C# literal "\\n" is a backslash then n, as typed in the XML attribute, so
			// "Get\nCoins" there becomes two lines here.
			targetMsg = targetMsg.Replace("\\n", "\n");
			parsedString[type] = targetMsg;
		}

		return parsedString;
	}


	/// <summary>
	/// Same shape as ParseItemMessage, keyed by GOODLUCK_ITEM_EFFECT_TYPE from its own section.
	/// </summary>
	private Dictionary<GOODLUCK_ITEM_EFFECT_TYPE, string> ParseGoodLuckItemMessage(XmlDocument xmlDoc)
	{
		Dictionary<GOODLUCK_ITEM_EFFECT_TYPE, string> parsedString = new Dictionary<GOODLUCK_ITEM_EFFECT_TYPE, string>();
		XmlNode dialogueRoot = xmlDoc.GetElementsByTagName(XmlTagNames.goodLuckItemString)[0];

		XmlNodeList list = dialogueRoot.ChildNodes;
		for (int i = 0; i < list.Count; i++)
		{
			GOODLUCK_ITEM_EFFECT_TYPE type = (GOODLUCK_ITEM_EFFECT_TYPE)System.Enum.Parse(typeof(GOODLUCK_ITEM_EFFECT_TYPE), list[i].Attributes["id"].Value);
			string targetMsg = list[i].Attributes["message"].Value;
			targetMsg = targetMsg.Replace("\\n", "\n");
			parsedString[type] = targetMsg;
		}

		return parsedString;
	}

    private Dictionary<NOTICE_MESSAGE, string> ParseNoticeMessage(XmlDocument xmlDoc)
	{
        Dictionary<NOTICE_MESSAGE, string> parsedString = new Dictionary<NOTICE_MESSAGE, string>();
		XmlNode dialogueRoot = xmlDoc.GetElementsByTagName (XmlTagNames.noticeMessage) [0];

		XmlNodeList list = dialogueRoot.ChildNodes;
		for (int i=0; i<list.Count; i++)
		{
            NOTICE_MESSAGE type = (NOTICE_MESSAGE)System.Enum.Parse(typeof(NOTICE_MESSAGE),  list[i].Attributes["id"].Value);
            string targetMsg = list[i].Attributes["message"].Value;
            targetMsg = targetMsg.Replace("\\n", "\n");
			parsedString[type] = targetMsg;
		}

		return parsedString;
	}

	private Dictionary<ACHIEVEMENT_TYPE, AchievementString> ParseAchievementMessage(XmlDocument xmlDoc)
	{
		Dictionary<ACHIEVEMENT_TYPE, AchievementString> parsedString = new Dictionary<ACHIEVEMENT_TYPE, AchievementString>();
		XmlNode dialogueRoot = xmlDoc.GetElementsByTagName (XmlTagNames.achievementMessage) [0];

		XmlNodeList list = dialogueRoot.ChildNodes;
		for (int i=0; i<list.Count; i++)
		{
			// Keyed by the "category" attribute instead of "id"; neither half gets newline
			// conversion.
			ACHIEVEMENT_TYPE type = (ACHIEVEMENT_TYPE)System.Enum.Parse(typeof(ACHIEVEMENT_TYPE),  list[i].Attributes["category"].Value);
			var targetString = new AchievementString();
			targetString.frontStr = list[i].Attributes["frontString"].Value;
			targetString.behindStr = list[i].Attributes["endString"].Value;

			parsedString[type] = targetString;
		}

		return parsedString;
	}

    private Dictionary<QUESTION_MESSAGE_TYPE, string> ParseQuestionMessage(XmlDocument xmlDoc)
    {
        Dictionary<QUESTION_MESSAGE_TYPE, string> parsedString = new Dictionary<QUESTION_MESSAGE_TYPE, string>();
        XmlNode dialogueRoot = xmlDoc.GetElementsByTagName(XmlTagNames.questionMessage)[0];

        XmlNodeList list = dialogueRoot.ChildNodes;
        for (int i = 0; i < list.Count; i++)
        {
            // These texts hold the "(^ Name ^)" tokens that the purchase getters below replace.
            QUESTION_MESSAGE_TYPE type = (QUESTION_MESSAGE_TYPE)System.Enum.Parse(typeof(QUESTION_MESSAGE_TYPE), list[i].Attributes["id"].Value);
            string targetMsg = list[i].Attributes["message"].Value;
            targetMsg = targetMsg.Replace("\\n", "\n");
            parsedString[type] = targetMsg;
        }

        return parsedString;
    }

	private List<string> ParseTipMessage(XmlDocument xmlDoc)
	{
		List<string> parsedString = new List<string>();
		XmlNode dialogueRoot = xmlDoc.GetElementsByTagName (XmlTagNames.tipMessage) [0];

		XmlNodeList list = dialogueRoot.ChildNodes;
		for (int i=0; i<list.Count; i++)
		{
			// Tips keep document order and read the "string" attribute, not "message".
			parsedString.Add(list[i].Attributes["string"].Value.Replace("\\n", "\n"));
		}

		return parsedString;
	}

	private Dictionary<int, List<DialogueInfo>> ParseStringXml(XmlDocument xmlDoc)
	{
		Dictionary<int, List<DialogueInfo>> parsedString = new Dictionary<int, List<DialogueInfo>> ();
		XmlNode dialogueRoot = xmlDoc.GetElementsByTagName (XmlTagNames.dialogMessage)[0];

		XmlNodeList list = dialogueRoot.ChildNodes;
		for (int i = 0; i < list.Count; i++)
		{
			int id = int.Parse (list [i].Attributes ["id"].Value);
			
			// A repeated script id starts a fresh list, dropping the lines parsed earlier for it.
			parsedString [id] = new List<DialogueInfo>();
			for (int j = 0; j < list[i].ChildNodes.Count; j++)
			{
				var node = list [i].ChildNodes [j];
				var parsedNode = ParseDialogueNode (node);
				parsedString [id].Add(parsedNode);

			}
		}

		return parsedString;
	}

	private DialogueInfo ParseDialogueNode(XmlNode stringNode)
	{
		var targetStruct = new DialogueInfo ();
		// The line's own "id" is parsed as an int and throws if it isn't numeric.
		targetStruct.characterIndex = int.Parse(stringNode.Attributes ["id"].Value);
		targetStruct.dialogue = stringNode.Attributes ["string"].Value;
		targetStruct.speakerName = stringNode.Attributes ["speaker"].Value;
		// Only the dialogue text is converted; the speaker name is kept as written.
		targetStruct.dialogue = targetStruct.dialogue.Replace("\\n", "\n");

		return targetStruct;
	}

	/// <summary>
	/// Stage_Clear, Judge_Miss_Down and both BoxItem cases join the halves and ignore value;
	/// Score_Up groups digits by the current culture, so 1234567 gives "1,234,567" under en-US.
	/// Listed cases throw if their entry was missing, while the default case returns an empty
	/// string and otherwise inserts value plainly, as in front + "5" + behind.
	/// </summary>
	public string GetAchievementString(ACHIEVEMENT_TYPE achievement, int value = 0)
	{
		string returnStr = string.Empty;

		switch (achievement)
		{
			case ACHIEVEMENT_TYPE.Stage_Clear:
				returnStr = achievementMessages[achievement].frontStr + achievementMessages[achievement].behindStr;
				break;
			case ACHIEVEMENT_TYPE.Score_Up:
				returnStr = achievementMessages[achievement].frontStr + string.Format("{0:N0}", value) + achievementMessages[achievement].behindStr;
				break;
			case ACHIEVEMENT_TYPE.Judge_Miss_Down:
			case ACHIEVEMENT_TYPE.BoxItem_Up:
			case ACHIEVEMENT_TYPE.BoxItem_Down:
				returnStr = achievementMessages[achievement].frontStr + achievementMessages[achievement].behindStr;
				break;
			default:
				if (achievementMessages.ContainsKey(achievement))
				{
					returnStr = achievementMessages[achievement].frontStr + value.ToString() + achievementMessages[achievement].behindStr;
				}
				break;
		}

		return returnStr;
	}

	public string GetRandomTipMessage()
	{
		// The int overload of Random.Range excludes its maximum, so the index runs from 0 to Count
		// - 1; with no tips it returns 0 and the indexer throws.
		return tipMessages[UnityEngine.Random.Range (0, tipMessages.Count)];
	}

    /// <summary>
    /// Built from the enum name alone; no table is consulted.
    /// </summary>
    public string GetSystemMessage(SYSTEM_MESSAGE messageType)
    {
        return string.Format("{0} message.\nThis is Test Message.", messageType.ToString());
    }
    /// <summary>
    /// Throws KeyNotFoundException when the type had no entry in the file.
    /// </summary>
    public string GetQuestionMessage(QUESTION_MESSAGE_TYPE messageType)
    {
        return questionMessageDict[messageType];
    }

    public string GetPurchaseChannelString(int channelID)
    {
        // Any channel other than 3 or 4, not just 2, falls back to the channel 2 text.
        QUESTION_MESSAGE_TYPE type = QUESTION_MESSAGE_TYPE.purchase_channel_2;
        switch (channelID)
        {
            case 2:
                type = QUESTION_MESSAGE_TYPE.purchase_channel_2;
                break;
            case 3:
                type = QUESTION_MESSAGE_TYPE.purchase_channel_3;
                break;
            case 4:
                type = QUESTION_MESSAGE_TYPE.purchase_channel_4;
                break;
        }

        if (this.questionMessageDict.ContainsKey(type))
        {
            // The star total is read at call time from RHSMainManager, so the text reflects the
            // current count.
            return this.questionMessageDict[type].Replace("(^ StarTotalValue ^)", RHSMainManager.Instance.Info_State.TotalStarNumber.ToString());
        }
        else
        {
            return string.Empty;
        }
    }

    public string GetPurchaseStage(StageID stageID)
    {
        QUESTION_MESSAGE_TYPE type = QUESTION_MESSAGE_TYPE.purchase_stage;
        if (this.questionMessageDict.ContainsKey(type))
        {
            // An episode of 2 and stage of 5 give "Ep.2 Stage 5".
            string stageIDString = string.Format("Ep.{0} Stage {1}", stageID.episode, stageID.stage);
            return this.questionMessageDict[type].Replace("(^ StageID ^)", stageIDString);
        }
        else
        {
            return string.Empty;
        }
    }

    public string GetPurchaseCoin(int coinEarn, int LPSpend)
    {
        QUESTION_MESSAGE_TYPE type = QUESTION_MESSAGE_TYPE.purchase_coin;
        if (this.questionMessageDict.ContainsKey(type))
        {
            string resultString = this.questionMessageDict[type];
            // Coins get culture digit grouping and LP does not, so 12000 and 1500 give "12,000"
            // and "1500" under en-US.
            resultString = resultString.Replace("(^ CoinEarn ^)", string.Format("{0:N0}", coinEarn));
            resultString = resultString.Replace("(^ LPSpend ^)", LPSpend.ToString());
            return resultString;
        }
        else
        {
            return string.Empty;
        }
    }

    public string GetPurchaseLP(int LPEarn, string cashSpend)
    {
        QUESTION_MESSAGE_TYPE type = QUESTION_MESSAGE_TYPE.purchase_LP;
        if (this.questionMessageDict.ContainsKey(type))
        {
            string resultString = this.questionMessageDict[type];
            resultString = resultString.Replace("(^ LPEarn ^)", LPEarn.ToString());
            // cashSpend is inserted exactly as passed, so any currency formatting must already be
            // in it.
            resultString = resultString.Replace("(^ CashSpend ^)", cashSpend.ToString());
            return resultString;
        }
        else
        {
            // These purchase getters return an empty string for a missing entry, unlike
            // GetQuestionMessage, which throws.
            return string.Empty;
        }
    }
}
