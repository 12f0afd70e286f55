/*
 * Starts its message chains once the game is active and idle, handing them to a new handler
 * object. It then deactivates itself so it never starts them again.
 */
using UnityEngine;
using System.Collections.Generic;

public class MessageEvent : MonoBehaviour {
	private MessageChainHandler msg_chain_handler;
	private bool ended;

	public List<MessageChain> message_chains = new List<MessageChain>();

	/// <summary>
	/// Each guard defers the start to a later frame, so the chain waits for movies, scene loads or
	/// another chain to finish.
	/// </summary>
	void Update() {
		if (Loading.game_active == false)
			return;

		if (AreaDummy.play_movie == true)
			return;

		if (SceneTransition.Loading() == true)
			return;

		if (MessageChainHandler.IsActive() == true)
			return;

		if (message_chains.Count > 0) { //start chain once
			print("start msg chain " + name);
			GameObject msg_chain = new GameObject("MsgChainHandler");
			msg_chain_handler = msg_chain.AddComponent<MessageChainHandler>();
			msg_chain_handler.message_chains.AddRange(message_chains);
			msg_chain_handler.Process();

			gameObject.active = false;
			ended = true;
		}
	}

	/// <summary>
	/// Returns true only after the chain has started and its handler has been destroyed. Unity
	/// reports a destroyed component as equal to null.
	/// </summary>
	public bool Ended() {
		return msg_chain_handler == null && ended;
	}
}
