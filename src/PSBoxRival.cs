/// <summary>
/// Particle enemy that never moves, because Move is overridden to do nothing.
/// </summary>
public class PSBoxRival : PS_Enemy
{
    public override void Move()
    {
    }
}
