/*
 * Scrolling background that reuses its own material and restarts its scroll from zero.
 */
using UnityEngine;

public class ExtraBackground : ScrollBackground
{
	public ExtraBackground() { }

	public override void InitBackground()
	{
		mainTexture = renderBg.material;
		// Both the texture offset and the cached distance are reset, so each set-up starts
		// unscrolled.
		mainTexture.mainTextureOffset = Vector2.zero;
		cacheDistance.y = 0;
	}
}
