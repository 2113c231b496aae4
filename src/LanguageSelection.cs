/*
 * Fills the attached NGUI popup list with the names of the localization language assets at Start,
 * and writes the chosen entry back to Localization as the current language.
 */
using UnityEngine;

/// <summary>
/// Language selection implemented using a UIPopupList.
/// </summary>

[AddComponentMenu("NGUI/Interaction/Language Selection")]
[RequireComponent(typeof(UIPopupList))]
public class LanguageSelection : MonoBehaviour
{
	UIPopupList mList;

	void Start ()
	{
		mList = GetComponent<UIPopupList>();
		UpdateList();

		// The popup list calls OnLanguageSelection on this GameObject by name, so renaming that
		// method breaks the link.
		mList.eventReceiver = gameObject;
		mList.functionName = "OnLanguageSelection";
	}

	/// <summary>
	/// Refresh the list of languages.
	/// </summary>

	void UpdateList ()
	{
		// With no Localization instance or no languages, the list keeps whatever items it already
		// had.
		if (Localization.instance != null &&
			Localization.instance.languages != null &&
			Localization.instance.languages.Length > 0)
		{
			mList.items.Clear();

			for (int i = 0, imax = Localization.instance.languages.Length; i < imax; ++i)
			{
				// Entries that are not TextAssets are skipped, so positions in the list can differ
				// from indices in languages.
				TextAsset asset = Localization.instance.languages[i] as TextAsset;

				if (asset != null)
				{
					mList.items.Add(asset.name);
				}
			}
			// Selects the current language so that the list opens showing it.
			mList.selection = Localization.instance.currentLanguage;
		}
	}

	/// <summary>
	/// Callback triggered when an item gets selected.
	/// </summary>

	void OnLanguageSelection (string language)
	{
		if (Localization.instance != null)
		{
			Localization.instance.currentLanguage = language;
		}
	}
}
