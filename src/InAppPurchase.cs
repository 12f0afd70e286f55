/*
 * Purchase hooks and a purchase callback on the iOS store base class; each shown method body is
 * empty.
 */
using UnityEngine;

public class InAppPurchase : HDGiOSAppStore
{
	public static string unlocked;

	public static int demo = 0;

	public static void BuyVersion()
	{
	}

	public static void AlreadyPaid()
	{
	}

	public void OnPurchaseAnswer( string message )
	{
	}
}
