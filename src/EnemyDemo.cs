/*
 * Moves an object back and forth along x at 1 unit per second. It starts in a random direction and
 * reverses when x leaves v2_Range, where v2_Range.x is the lower bound and v2_Range.y the upper.
 */
using UnityEngine;

public class EnemyDemo : MonoBehaviour {
    private float speed;
    public Vector2 v2_Range;
    private Vector2 pos = Vector2.zero;
    private int direction = 1;
    // Use this for initialization
	void Start () {
        pos.y = transform.position.y;
        pos.x = transform.position.x;
        // Random.Range with integers excludes its maximum, so this returns 0 or 1, a coin flip.
        direction = Random.Range(0, 2) == 0? 1:-1;
        speed = 1f;
    }
	
	// Update is called once per frame
	void Update () {
        // The bounds check runs before the move, so x can go past a bound by up to one frame's
        // step before it turns.
        if(pos.x > v2_Range.y || pos.x < v2_Range.x)
        {
            direction *= -1;
        }
        pos.x += speed * Time.deltaTime * direction;
        transform.position = pos;
    }
}
