/*
 * A tap forwards to the current support object's ShowWebSupport handler.
 */
using UnityEngine;

public class SupportBtn : Button {
	protected override void Action() {
		ExternSupport.support.ShowWebSupport();
	}
}
