/*
 * Swaps which of the closed and opened book objects is active.
 */
using UnityEngine;

public class BookTrigger : MonoBehaviour {

	public GameObject closed_book;
	public GameObject opened_book;

	private void InputClick(){
		closed_book.active = !closed_book.active;
		opened_book.active = !opened_book.active;
	}

}
