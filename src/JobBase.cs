/*
 * Describes one job by id; its title and description are fetched through Localization on every
 * read, and assignments are ignored.
 */
using UnityEngine;

[System.Serializable]
public class JobBase : ScriptableObject
{
	public int idJob;
	public KeyLocalizationConfig keyLocalizationTitJob;
	public KeyLocalizationConfig keyLocalizationDesJob;
	public string titleJob
	{
		get
		{
			return Localization.Get(keyLocalizationTitJob.ToString());
		}
		private set
		{

		}
	}
	public string descriptionJob
	{
		get
		{
			return Localization.Get(keyLocalizationDesJob.ToString());
		}
		private set
		{

		}
	}
}
