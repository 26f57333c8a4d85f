/*
 * Tilts the vehicle toward changes in the player's horizontal input and plays the Spine up/down
 * transition animations. Init caches the input source and the skeleton, starts the endless
 * RotateVehicle coroutine and hooks scene events. The overload taking a vehicle id then swaps in
 * that vehicle's skeleton data, skin and shadow sprite. Swipe events change the tilt cap, and
 * die/continue events gate whether input is read, so these fields are shared between the event
 * handlers and the coroutine. Init must run before SetUpAni, because animVehicle is only fetched
 * there.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Spine.Unity;
using DG.Tweening;
public class AbsVehicleAni : MonoBehaviour
{
    private PlayerInput playerInput;
    /// <summary>
    /// Euler angles written to the transform each tick; only z is ever changed, so x and y stay 0.
    /// </summary>
    private Vector3 tempRotate = new Vector3();
    /// <summary>
    /// Input x from the last tick that set a new tilt; the tilt is proportional to the change from
    /// this value.
    /// </summary>
    private float lastDirectionX = 0;

    // Spine
    private SkeletonAnimation animVehicle;
    [SerializeField] private SpriteRenderer spriteShadow;
    [Spine.Unity.SpineAnimation]
    public string floatAnimation;

    [Spine.Unity.SpineAnimation]
    public string goDownAnimation;

    [Spine.Unity.SpineAnimation]
    public string goUpAnimation;

    [Spine.Unity.SpineAnimation]
    public string normalAnimation;

    /// <summary>
    /// Tilt cap in degrees; it is 5 while a swipe is in progress and 4 after a swipe ends.
    /// </summary>
    private float maxRotate = 5f;
    private ScenePlayController scenePlayController;
    private float directionInputX;
    /// <summary>
    /// False between OnDie and OnPlayContinues, so the tilt eases back toward zero instead of
    /// following input.
    /// </summary>
    private bool canGetInputDiection = true;


    public void Init(ScenePlayController sceneController)
    {
        scenePlayController = sceneController;
        playerInput = sceneController.playerInput;
        animVehicle = gameObject.GetComponent<SkeletonAnimation>();
        StartCoroutine(RotateVehicle());
        ListerEvent();
    }

    public void Init(ScenePlayController sceneController, int idVehicle)
    {
        Init(sceneController);
        // Maps the vehicle id to the index used for both the skeleton asset list and the shadow
        // sprite list.
        int idData = DataConfig.HASH_ID_VEHICLE[idVehicle];
        int currenSkin = DataController.instance.UserProfile.GetDataVehicle(idVehicle).currentSkin;
        animVehicle.skeletonDataAsset = DataController.instance.dataResource.listCarPlayAnim[idData];
        animVehicle.initialSkinName = StringHelper.CAR_SKIN_NAME[currenSkin];
        // Rebuilds the skeleton so the new asset and skin take effect on the component that Init
        // already fetched.
        animVehicle.Initialize(true);
        spriteShadow.sprite = DataController.instance.dataResource.listShadowCar[idData];
    }
    public virtual void ListerEvent()
    {
        // The handlers are anonymous lambdas, so they cannot be removed later by reference.
        scenePlayController.playerInput.OnSwipeEnded += (Vector3 dic) =>
        {
            maxRotate = 4f;
        };

        scenePlayController.playerInput.OnSwipeStarted += (Vector3 dic) =>
        {
            maxRotate = 5f;
        };

        scenePlayController.evenGamePlayManager.OnDie += () =>
        {
            canGetInputDiection = false;
        };

        scenePlayController.evenGamePlayManager.OnPlayContinues += () =>
        {
            canGetInputDiection = true;
        };
    }

    private IEnumerator RotateVehicle()
    {
        while (true)
        {
            // Ends the coroutine once the ship has won; nothing here restarts it.
            if(scenePlayController.shipController.stateParameterShip.isWin) {
                yield break;
            }

            if (canGetInputDiection) {
                directionInputX = playerInput.direction.x;
            } else {
                directionInputX = 0;
            }

            // With no change in input, z drifts by 0.05 per tick: above 0.1 it steps down,
            // otherwise it steps up. It therefore settles between 0.1 and 0.15 rather than at
            // exactly 0.
            if (directionInputX == lastDirectionX || directionInputX == 0) {
                if (tempRotate.z > 0.1f) {
                    tempRotate.z -= 0.05f;
                }

                else {
                    tempRotate.z += 0.05f;
                };

                transform.localEulerAngles = tempRotate;
                yield return Yielders.Get(0.01f);
            }

            else {
                // Example: input moving from 0.2 to 0.6 gives -(0.4)*3 = -1.2 degrees; a change of
                // 2 gives -6, which is clamped to -5, or to -4 after a swipe ends.
                tempRotate.z = -(directionInputX - lastDirectionX) * 3f;
                if (Mathf.Abs(tempRotate.z) > maxRotate) {
                    tempRotate.z = tempRotate.z > 0 ? maxRotate : -maxRotate;
                }

                transform.localEulerAngles = tempRotate;
                lastDirectionX = directionInputX;
                yield return Yielders.Get(0.01f);
            }
        }
    }

    /// <summary>
    /// GO_UP plays the up animation once and then loops the float animation. GO_DOWN plays the down
    /// animation and then loops the normal one. Any other state leaves the animation unchanged.
    /// </summary>
    public void SetUpAni(TypeStateFly typeState)
    {
        if(typeState == TypeStateFly.GO_UP) {
            animVehicle.AnimationState.SetAnimation(0, goUpAnimation, false);
            animVehicle.AnimationState.AddAnimation(0, floatAnimation, true, 0f);
        }
        else if(typeState == TypeStateFly.GO_DOWN) {
            animVehicle.AnimationState.SetAnimation(0, goDownAnimation, false);
            animVehicle.AnimationState.AddAnimation(0, normalAnimation, true, 0f);
        }
    }
}
