/*
 * Pooled particle object that deactivates itself once its particle system has finished.
 */
using UnityEngine;

public class DeactiveParticle : AbsObjectController 
{
    protected ParticleSystem ps;

    public override void Init(Vector3 posStart)
	{
        base.Init(posStart);
        ps = GetComponent<ParticleSystem>();
	}

	public override void UpdateFrame()
	{
		// IsAlive is false once the system has stopped emitting and has no live particles.
		if(ps && !ps.IsAlive())
		{
			gameObject.SetActive(false);
		}
	}
}
