/*
 * Deactivates its own GameObject whenever OnEndAni is invoked.
 */
using UnityEngine;

public class AutoDisableAni : MonoBehaviour
{
	public void OnEndAni()
	{
		base.gameObject.SetActive(false);
	}
}
