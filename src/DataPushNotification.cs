/*
 * Describes one push notification with a priority, time windows and a type. Title and message are
 * looked up through Localization on every read, and their setters do nothing.
 */
using UnityEngine;

[System.Serializable]
public class DataPushNotification : ScriptableObject
{
	public int id;
	public KeyLocalizationConfig keyLocalizationTitle;
	public KeyLocalizationConfig keyLocalizationMessage;
	public int priority;
	public Vector2[] timeCanPush;
	public TypeNotify typeNotify;
	public string title
	{
		get
		{
			return Localization.Get(keyLocalizationTitle.ToString());
		}
		private set
		{

		}
	}
	public string message
	{
		get
		{
			return Localization.Get(keyLocalizationMessage.ToString());
		}
		private set
		{

		}
	}
}
