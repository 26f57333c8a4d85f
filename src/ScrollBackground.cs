/*
 * Scrolls a background texture upward in proportion to road speed. Init caches the references,
 * then calls the overridable InitBackground and InitLayerBackground. Each UpdateFrame adds the
 * road step divided by 23 to a shared y offset. That offset goes to the main material and to an
 * optional effect material.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScrollBackground : MonoBehaviour 
{

	float deltaDistance ;
	private float factorScaleBG;
	protected Material mainTexture;
	protected Renderer renderBg;
	[HideInInspector]
	public Material effectBgTexture;

    protected ScenePlayController scenePlayController;
    protected StepMoveEnemyManager stepSpeedManager;
    protected DataController dataController;

	[HideInInspector]
	public Transform mTransf;

	/// <summary>
	/// Running texture offset; only y changes, and the same value is copied to both materials.
	/// </summary>
	protected Vector2 cacheDistance = Vector2.zero;

	public virtual void Init(ScenePlayController scenePlayController)
	{
        this.scenePlayController = scenePlayController;
		dataController = DataController.instance;
        stepSpeedManager = scenePlayController.stepMoveEnemyManager;
        mTransf = transform;
        renderBg = gameObject.GetComponent<Renderer>();

        // Subclasses replace the material setup here; it runs after renderBg is cached, so
        // overrides can use it.
        InitBackground();
        InitLayerBackground();
        factorScaleBG = 23f;
    }

    public virtual void InitLayerBackground()
    {
        renderBg.sortingLayerName = "Background";
        renderBg.sortingOrder = 0;
    }

    public virtual void InitBackground() 
	{
		TypeZone typeZone = dataController.UserProfile.levelBossData.typeZone;
		// A new unlit material is created on each call, and its texture is chosen by indexing the
		// zone list with the zone enum value.
		renderBg.material = new Material(Shader.Find("Unlit/Texture"));
		renderBg.material.mainTexture = dataController.dataResource.listBgItem[(int)typeZone];

		mainTexture = renderBg.material;
	}

	public virtual void UpdateFrame()
	{
        // Example: a step of 0.46 adds 0.02 to the offset.
        deltaDistance = stepSpeedManager.stepRoadSpeed/factorScaleBG;

        cacheDistance.y += deltaDistance;
		if(effectBgTexture != null) effectBgTexture.mainTextureOffset = cacheDistance;

		mainTexture.mainTextureOffset = cacheDistance;
	}

	public void AddFxBG(Material materialFx)
	{
		effectBgTexture = materialFx;
	}

	public void RemoveFxBg()
	{
		if(effectBgTexture != null) effectBgTexture = null;
	}
}
