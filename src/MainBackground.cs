/*
 * Main scrolling background that, in the forest zone, also builds and drives a set of top layers.
 */
using UnityEngine;

public class MainBackground : ScrollBackground
{
	public GameObject go_MainBgTop;

	public ExtraBackgroundTopManager extraTopManager;

	public override void Init(ScenePlayController scenePlayController)
	{
		base.Init(scenePlayController);

		if(HaveBgTop())
		{
			// The top prefab is created as a child of this background, so it moves with it.
			extraTopManager = GameObject.Instantiate(go_MainBgTop, mTransf).GetComponent<ExtraBackgroundTopManager>();
			extraTopManager.Init(scenePlayController);
		}
	}

	public override void UpdateFrame()
	{
		base.UpdateFrame();

		// The zone is read again each frame from the user profile.
		if(HaveBgTop())	extraTopManager.UpdateFrame();
	}

	bool HaveBgTop()
	{
		if(dataController.UserProfile.levelBossData.typeZone == TypeZone.FOREST)
			return true;

		return false;
	}
}
