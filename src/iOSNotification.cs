/*
 * Static notification helpers that do nothing here: GetNotificationInfo returns null, and the
 * other two methods have empty bodies.
 */
using System.Collections.Generic;

public static class iOSNotification
{
	public static string GetNotificationInfo(string notifName, string info)
	{
		return null;
	}

	public static void ClearNotification(string notifName)
	{  
	}
	
	public static void RegisterLocalNotification(string notifName, int amount, string message, SDNotification notificationType, params KeyValuePair<string, string>[] info)
	{
	}
}
