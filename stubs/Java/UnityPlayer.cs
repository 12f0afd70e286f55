// Stands in for the Java class com.unity3d.player.UnityPlayer of the Android player: the current
// activity, and UnitySendMessage, by which the Java side answers the game.
using UnityEngine;

namespace com.unity3d.player
{
	public class UnityPlayer
	{
		public static object currentActivity = new object();

		public static void UnitySendMessage(string gameObjectName, string method, string arg)
		{
			GameObject go = GameObject.Find(gameObjectName);
			if (go != null) go.SendMessage(method, arg, SendMessageOptions.DontRequireReceiver);
		}
	}
}
