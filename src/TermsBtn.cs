/*
 * A tap forwards to the current support object's ShowWebTerms handler.
 */
using UnityEngine;

public class TermsBtn : Button {
	protected override void Action() {
		ExternSupport.support.ShowWebTerms();
	}
}
