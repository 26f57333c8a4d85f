/*
 * Stores a start position and passes spawn requests on to another ILoadBackground.
 */
using UnityEngine;

public class SpawnBackgroundProxy : ILoadBackground
{
	ILoadBackground backgroundReal;
	Vector3 v3_PosStart;

	public override void Init(Vector3 v3_PosStart)
	{
		this.v3_PosStart = v3_PosStart;
	}

	public override void SpawnBackground()
	{
		backgroundReal.SpawnBackground();
	}
}
