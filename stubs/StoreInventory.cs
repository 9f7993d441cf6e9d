// Stand-in for the Soomla store: there is no billing here, so no purchase is ever paid.
using System;

namespace Soomla.Store
{
	public static class StoreInventory
	{
		public static void BuyItem(string itemId)
		{
			throw new Exception("the purchase of " + itemId + " was not paid");
		}
	}
}
