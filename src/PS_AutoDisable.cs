/*
 * Deactivates the object once its particle system is no longer alive; without a ParticleSystem it
 * never deactivates.
 */
using UnityEngine;

public class PS_AutoDisable : MonoBehaviour {

    protected ParticleSystem ps;
    void Awake()
    {
        ps = GetComponent<ParticleSystem>();
    }

    void Update()
    {
        CheckAlive();
    }

    public virtual void CheckAlive()
    {
        if (ps && !ps.IsAlive())
        {
            gameObject.SetActive(false);
        }
    }
}
