using UnityEngine;

/// <summary>
/// Front for the cross-promotion plug-in (xpromo).
/// </summary>
public class XPromoManager
{
	public static void TellAFriend()
	{
		Debug.Log("tell a friend");
		xpromo.TellAFriend();
	}
}
