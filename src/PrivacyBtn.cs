/*
 * A tap forwards to the current support object's ShowWebPrivacy handler.
 */
using UnityEngine;

public class PrivacyBtn : Button {
	protected override void Action() {
		ExternSupport.support.ShowWebPrivacy();
	}
}
