/*
 * Anything a bullet can damage (enemies, the ship); found on the collider hit.
 */
public interface IHealth
{
    void HP(float damage, bool canSpawnItem = true);
}
