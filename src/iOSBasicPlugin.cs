/*
 * Reports whether any network route is available; reachability alone does not prove that a server
 * can be reached.
 */
using UnityEngine;


public class iOSBasicPlugin
{
	public static bool IsInternet()
	{
		return Application.internetReachability != NetworkReachability.NotReachable;
	}
}
