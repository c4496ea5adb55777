/*
 * Treats any reachability other than NotReachable as connected.
 */
using UnityEngine;

public static class ConnectionCheck {
	public static bool IsConnected(){
		return Application.internetReachability != NetworkReachability.NotReachable;
	}
}
