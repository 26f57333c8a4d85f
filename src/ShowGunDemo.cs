/*
 * Runs the gun-set preview. InitConstant wires the buttons and sets up the object pool. Init shows
 * the localized name and store price, creates or reactivates the camera, the scrolling background
 * and the demo ship, then starts the ship with the chosen gun set. Exit hides all of these and
 * this panel. Buy requests the store purchase and tells the garage to choose the gun set.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShowGunDemo : MonoBehaviour
{
    [SerializeField] private Button btnExit;
    [SerializeField] private Button btnBuy;
    [SerializeField] private Text txtTitle;
    [SerializeField] private Text txtPrice;
    [SerializeField] private GameObject goPrefabCamShip;
    [SerializeField] private GameObject goPrefabBgDemo;
    [SerializeField] private AbsVehicleDemoController goPrefabShip;

    private int indexGun;
    private ShopDataGunSet gunSet;
    private GarageController controller;
    private GameObject camShip;
    private GameObject bgDemo;
    private AbsVehicleDemoController shipController;


    public DataResourceInGame dataResource;

    public void InitConstant(GarageController garageController)
    {
        controller = garageController;
        btnExit.onClick.AddListener(OnClickExit);
        btnBuy.onClick.AddListener(OnClickBuy);
        // The pool is set up once, here, so it is ready before any demo ship shoots.
        ObjectPoolManager.Instance.Init(dataResource);
    }

    public void Init(int idVehicle, int indexGun)
    {
        this.indexGun = indexGun;
        gunSet = DataController.instance.dataInput.listDataGunSet[indexGun];
        txtTitle.text = Localization.Get(gunSet.keyLocalizationName.ToString());

        string priceGun =
            DataController.instance.inAppController.CheckPrice(StringHelper.listPackageIdNonConsumable[gunSet
                .indexStringPackageNonConsume]);
        // A null price means the store price is not yet available, so the localized loading text
        // is shown instead.
        if (priceGun == null)
        {
            txtPrice.text = Localization.Get(KeyLocalizationConfig.loading_lb_loading.ToString());
        }
        else
        {
            txtPrice.text = priceGun;
        }


        // The camera, background and ship are made on the first preview and reused afterwards.
        // Init and OnClickExit toggle them active rather than destroying them.
        if (camShip == null)
        {
            camShip = Instantiate(goPrefabCamShip);
        }
        else
        {
            camShip.SetActive(true);
        }

        if (bgDemo == null)
        {
            bgDemo = Instantiate(goPrefabBgDemo);
        }
        else
        {
            bgDemo.SetActive(true);
        }

        if (shipController == null)
        {
            shipController = Instantiate(goPrefabShip);
            Vector3 pos = Vector3.zero;
            // The ship is placed at (0, -1.9, 0) only when first created; later previews keep the
            // position it had.
            pos.y = -1.9f;
            shipController.transform.position = pos;
        }
        else
        {
            shipController.mGameObj.SetActive(true);
        }

        // idGunDemo must be set before Init, because Init copies it into the ship's advance gun.
        // The index is cast straight to IndexGunSet, so gun-set indices must line up with that
        // enum.
        shipController.idGunDemo = (IndexGunSet) indexGun;
        shipController.InitConstant(idVehicle);
        shipController.Init();
    }

    public void OnClickExit()
    {
        AudioAssistant.Shot("UI_main_car");
        if (camShip != null)
        {
            camShip.SetActive(false);
        }

        if (bgDemo != null)
        {
            bgDemo.SetActive(false);
        }

        if (shipController != null)
        {
            shipController.gameObject.SetActive(false);

        }
        gameObject.SetActive(false);
    }

    public void OnClickBuy()
    {
        AudioAssistant.Shot("UI_main_car");
        DataController.instance.inAppController.BuyProductID(
            StringHelper.listPackageIdNonConsumable[gunSet.indexStringPackageNonConsume]);
        // ChooseGunSet is called as soon as BuyProductID returns.
        controller.ChooseGunSet(indexGun);
    }
}
