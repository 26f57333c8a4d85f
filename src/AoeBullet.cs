/*
 * Pooled bullet that grows on each move step from 0.3 to full size, and starts small again on
 * every Init.
 */
using UnityEngine;

public class AoeBullet : UbhBullet {
	private Transform m_Transf;
	private Vector3 v3_tempScale;
	private readonly Vector3 SCALE_MIN = Vector3.one * 0.3f;
	private readonly Vector3 SCALE_MAX = Vector3.one;
	private readonly Vector3 SCALE_STEP = Vector3.one * 0.01f;

	public override void InitFisrt(int id, ObjectPoolManager poolManager) {
		base.InitFisrt(id, poolManager);
		m_Transf = gameObject.transform;
	}

	public override void Init(Object character) {
		base.Init (character);
		m_Transf.localScale = SCALE_MIN;
		v3_tempScale = SCALE_MIN;
	}

	public override void UpdateMove() {
		base.UpdateMove();
		if (IsMaxScale()) return;
		
		// Scale grows by 0.01 per axis on each UpdateMove and stops only once x or y passes 1, so
		// from 0.3 it takes about 71 steps and ends near 1.01.
		v3_tempScale += SCALE_STEP;
		m_Transf.localScale = v3_tempScale;
	}

	bool IsMaxScale() {
		if (v3_tempScale.x > SCALE_MAX.x || v3_tempScale.y > SCALE_MAX.y) {
			return true;
		}

		return false;
	}
}
