/*
 * A tap calls XPromoManager.TellAFriend directly, without going through ExternSupport.
 */
using UnityEngine;

public class TellAFriendBtn : Button {
	protected override void Action() {
		XPromoManager.TellAFriend();
	}
}
