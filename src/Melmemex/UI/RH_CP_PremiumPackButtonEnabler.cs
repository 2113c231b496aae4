/*
 * Sets its GameObject active once at Start only when the premium-pack flag equals
 * turnOnWhenItsTrue; with false it is hidden for premium owners.
 */
using UnityEngine;
using Melmemex.Maincore.Helpers;

namespace Melmemex.UI
{
	[AddComponentMenu("Melmemex/UI/Premium pack btn enabler")]
	public class RH_CP_PremiumPackButtonEnabler : MonoBehaviour
	{
		public bool		turnOnWhenItsTrue;
		
		void Start ()
		{
			bool	isPremium = RHSMainManager.Instance.inventoryHelper.PremiumPack;
			gameObject.SetActive( isPremium == turnOnWhenItsTrue ? true : false );
		}
	}
}
