/*
 * A tap forwards to the current support object's Share handler.
 */
using UnityEngine;

public class ShareBtn : Button {
	protected override void Action() {
		ExternSupport.support.Share();
	}
}
