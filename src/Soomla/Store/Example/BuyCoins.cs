/*
 * Wires a button to buy the store item whose ID is this GameObject's name. Any exception the store
 * throws is logged instead of passed on.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Soomla.Store.Example
{
	public class BuyCoins : MonoBehaviour 
	{
		[SerializeField] private Button buyButton;
		private void Start ()
		{
			buyButton.onClick.AddListener(()=>{BuyButtonClicked();});
		}

		private void BuyButtonClicked()
		{
			try{
				StoreInventory.BuyItem(gameObject.name);
			}
			catch(System.Exception e){
				Debug.LogError("Error In-App-Purchase : " + e.Message);
			}
		}
	}
}
