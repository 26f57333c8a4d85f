/*
 * Scrolls a background texture picked by the player's boss-level zone. Start creates an unlit
 * material that holds the zone's background image, and Update moves that material's texture offset
 * vertically by speedBg each frame.
 */
using UnityEngine;

public class BackgroundShipDemo : MonoBehaviour {
    [SerializeField] protected float speedBg;
    protected Material mainTexture;
    protected Renderer renderBg;
    protected Vector2 cacheDistance = Vector2.zero;
    // Use this for initialization
    void Start () {
        renderBg = gameObject.GetComponent < Renderer>();
        InitBackground();
    }

    public virtual void InitBackground()
    {
        TypeZone typeZone = DataController.instance.UserProfile.levelBossData.typeZone;
        // A new material is made for this renderer, so changing its offset does not change other
        // objects that share the original material.
        renderBg.material = new Material(Shader.Find("Unlit/Texture"));
        renderBg.material.mainTexture = DataController.instance.dataResource.listBgItem[(int)typeZone];
        mainTexture = renderBg.material;
    }

        // Update is called once per frame
    void Update () {
        // cacheDistance holds the running offset; only y ever changes, so the texture scrolls
        // vertically only.
        cacheDistance.y += speedBg;
        mainTexture.mainTextureOffset = cacheDistance;
    }
}
