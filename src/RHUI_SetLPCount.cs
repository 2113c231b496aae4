/*
 * Shows the inventory's lp value in the required UILabel, formatted with N0 group separators and
 * no decimals. The text is set on enable and again every frame.
 */
using UnityEngine;
using Melmemex;
using Melmemex.Maincore;
using Melmemex.Maincore.Helpers;

[AddComponentMenu("Melmemex/UI/LP Count Label")]
[RequireComponent(typeof(UILabel))]
public class RHUI_SetLPCount : MonoBehaviour {

	UILabel lpCountLabel;
	private RH_Inventory _inventoryHelper = null;
	
	private RH_Inventory InventoryHelper {
	
		get {
			if(_inventoryHelper == null) {
				_inventoryHelper = RH_S_MaincoreHelper.Instance.GetHelperComponent<RH_Inventory>();
			}
			return _inventoryHelper;
		}
	}
	void OnEnable () {
		lpCountLabel = gameObject.GetComponent<UILabel>();
		SetLPCount();
	}
	
	void Update()
	{
		SetLPCount();
	}
	
	void SetLPCount()
	{
		lpCountLabel.text = string.Format("{0:N0}", InventoryHelper.lp);
	}
}
