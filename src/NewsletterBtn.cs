/*
 * The button stays visible until the newsletter is sent, registers itself so SendNewsletter can
 * hide it, and opens the newsletter on tap.
 */
using UnityEngine;

public class NewsletterBtn : Button {
	void Awake() {
		gameObject.active = !ExternSupport.newsletter_sent;
		ExternSupport.newsletter = this;
	}

	protected override void Action() {
		ExternSupport.support.ShowNewsletter();
	}
}
