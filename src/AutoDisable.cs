using UnityEngine;

public class AutoDisable : MonoBehaviour
{
    public float timeWait;

    // Start is called before the first frame update
    void Start()
    {
        Invoke("OffGameObject", timeWait);
    }
    void OffGameObject()
    {
        gameObject.SetActive(false);
    }
}
