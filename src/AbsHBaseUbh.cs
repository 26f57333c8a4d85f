/*
 * Base for boss shots that runs a subclass's firing coroutine to its end and then tells the boss
 * the attack is finished.
 */
using System.Collections;
using UnityEngine;

public abstract class AbsHBaseUbh : UbhBaseShot {

	protected AbsBossHController boss;


	public override void Shoot() {
		if ( !isInit ) return;

		StartCoroutine( ShotCoroutine() );
	}


	protected virtual IEnumerator ShotCoroutine() {
		// Waiting on the nested coroutine keeps OnSkillInStateAttackDone from firing until every
		// yield in ShootHandle has run.
		yield return StartCoroutine (ShootHandle ());
		boss.OnSkillInStateAttackDone ();
		yield break;
	}

	protected abstract IEnumerator ShootHandle();

}
