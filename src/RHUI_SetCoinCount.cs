/*
 * Shows the inventory coin total in the required UILabel, using the N0 format with group
 * separators and no decimals, so 12345 shows as "12,345" under an English culture. The text is set
 * on enable and again every frame, so changes to the inventory appear at once.
 */
using UnityEngine;
using Melmemex;
using Melmemex.Maincore;
using Melmemex.Maincore.Helpers;

[AddComponentMenu("Melmemex/UI/Coin Count Label")]
[RequireComponent(typeof(UILabel))]
public class RHUI_SetCoinCount : MonoBehaviour {
	
	UILabel coinCountLabel;
	RH_Inventory _inventoryHelper = null;
	
	private RH_Inventory InventoryHelper
	{
		get	{
			if(_inventoryHelper == null)
			{
				_inventoryHelper = RH_S_MaincoreHelper.Instance.GetHelperComponent<RH_Inventory>();
			}
			return _inventoryHelper;
		}
	}

	void OnEnable ()
	{
		coinCountLabel = gameObject.GetComponent<UILabel>();
		SetCoinCount();
	}
	
	void Update()
	{
		SetCoinCount();
	}
	
	void SetCoinCount ()
	{
		coinCountLabel.text = string.Format("{0:N0}", InventoryHelper.coin);
	}
	
}
