/*
 * Displays the unlocked vehicle's name and Spine animation and forwards the Next button to
 * UnlockNewCarController. InitConstant must run before any click, since it stores the controller
 * and adds the listener.
 */
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

public class UnlockNewCarView : MonoBehaviour
{
    [SerializeField] private Text txtNameCar;
    [SerializeField] private SkeletonGraphic carAnim;
    [SerializeField] private Button btnNext;
    [SerializeField] private BackObj backObj;
    private UnlockNewCarController controller;

    public void InitState( string nameCar,int indexCar)
    {
        txtNameCar.text = nameCar;
        // Swapping the data asset needs Initialize(true) before the skin and the looping idle_show
        // animation are applied.
        carAnim.skeletonDataAsset = DataController.instance.dataResource.listCarUIAnim[indexCar];
        carAnim.Initialize(true);
        carAnim.Skeleton.SetSkin(StringHelper.CAR_SKIN_NAME[0]);
        carAnim.AnimationState.SetAnimation(0, "idle_show", true);
    }
    public void InitConstant(UnlockNewCarController controller)
    {
        this.controller = controller;
        btnNext.onClick.AddListener(OnClickButtonGoNext);
    }
    private void OnClickButtonGoNext()
    {
        controller.OnClickNext();
    }
    public void CloseObject()
    {
        backObj.DoOff();
    }
}
