using UnityEngine;


public class iOSBasicPlugin
{
	public static bool IsInternet()
	{
		bool flag = Application.internetReachability != NetworkReachability.NotReachable;
		return flag;
	}
}
