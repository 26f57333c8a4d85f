/*
 * Runs the chest reveal on a Spine SkeletonGraphic. InitState resets to the closed state, disables
 * back and starts a coroutine that cycles every drone sprite. Clicking open hides the button,
 * speeds up the cycle and has the controller queue the animations. The Spine "open" event stops
 * the cycle and shows the sprite and name stored earlier by SetSpriteDrone and SetNameDroneOpen.
 * The next button switches to the after-opening panel and allows back again.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;
using Spine;

public class OpenChestView : MonoBehaviour
{
    [SerializeField] private Button btnOpenChest;
    [SerializeField] private Button btnGoNextScreen;
    [SerializeField] private GameObject objCloser;
    [SerializeField] private Text txtNameDronerUnlock;
    [SerializeField] private Text txtNameDronerAfterUnlock;
    [SerializeField] private SkeletonGraphic openChestGraphic;
    [SerializeField] private Image imgOpennedDronerUnlock;
    [SerializeField] private Image imgOpennedDronerAfterUnlock;

    private OpenChestController controller;
    [SerializeField] private Image imgDroneRank;
    private Sprite[] listSpriteDrone;
    [SerializeField] private GameObject objectOpenning;
    [SerializeField] private GameObject objectOpenDroneFx;
    [SerializeField] private GameObject objectAfterOpenning;
    [SerializeField] private BackObj backObj;
    
	/// <summary>
	/// Holds the running cycle so a restart or the open event can stop it.
	/// </summary>
	private Coroutine coSwapper;
    private Sprite sprDroneResult;
    private string nameDroneResult;
    private float counterDelaySwap = 0.2f;

    public void InitConstant(OpenChestController controller, Sprite[] listSpriteDrone)
    {
        this.listSpriteDrone = listSpriteDrone;
        btnOpenChest.onClick.AddListener(OnClickButtonOpen);
        btnGoNextScreen.onClick.AddListener(OnClickNextScreen);
        this.controller = controller;
        // The handler is added on each call, so InitConstant must run only once.
        openChestGraphic.AnimationState.Event += HandleEvent;
    }
    public void InitState()
    {
        objectOpenDroneFx.SetActive(false);
        backObj.allowBack = false;
        imgOpennedDronerUnlock.gameObject.SetActive(true);
        objCloser.SetActive(false);
        btnOpenChest.gameObject.SetActive(true);
        objectOpenning.SetActive(true);
        objectAfterOpenning.SetActive(false);
        // The cycle starts at 0.1 seconds per sprite and drops to 0.05 after the click. The
        // coroutine reads this field on every wait, so the change takes effect immediately.
        counterDelaySwap = 0.1f;
        if(coSwapper!=null)
            StopCoroutine(coSwapper);
        // Any earlier cycle is stopped first so that two coroutines never swap the same image.
        coSwapper = StartCoroutine(I_SwapDroneImage());
    }
    //Coroutine
    
    private IEnumerator I_SwapDroneImage()
    {
        int counterIndex = 0;
        while (true)
        {
            imgOpennedDronerUnlock.sprite = listSpriteDrone[counterIndex];
            counterIndex++;
            // The modulo wraps the index back to 0, so listSpriteDrone must not be empty.
            counterIndex %= listSpriteDrone.Length ;
            yield return Yielders.Get(counterDelaySwap);
        }
    }
    private void OnClickButtonOpen()
    {
        AudioAssistant.Shot(AUDIO_IN_GAME.UI_setting_profile);
        btnOpenChest.gameObject.SetActive(false);
        counterDelaySwap = 0.05f;
        controller.OpenChest();
    }
    //Animation
    public void PlayAnimation(string name, bool isLoop)
    {
        openChestGraphic.AnimationState.SetAnimation(0, name, isLoop);
    }
    public void AddAnimation(string name, bool isLoop,float delayTime = 0)
    {
        // delayTime is passed to Spine's AddAnimation for the queued entry.
        openChestGraphic.AnimationState.AddAnimation(0, name, isLoop, delayTime);
    }
    private void HandleEvent(TrackEntry trackEntry, Spine.Event e)
    {
        // Only the "open" event, fired by the open animation, is handled; other events are
        // ignored.
        if (e.Data.Name == "open")
        {
            StopCoroutine(coSwapper);
            objCloser.SetActive(true);
            imgOpennedDronerUnlock.sprite = sprDroneResult;
            txtNameDronerUnlock.text = nameDroneResult;
            AudioAssistant.Shot(AUDIO_IN_GAME.crew_open_box);
            objectOpenDroneFx.SetActive(true);
        }
    }
    private void OnClickNextScreen()
    {
        AudioAssistant.Shot(AUDIO_IN_GAME.UI_setting_profile);
        objectOpenning.SetActive(false);
        objectAfterOpenning.SetActive(true);
        backObj.allowBack = true;
    }
    public void SetNameDroneOpen(string namer)
    {
        nameDroneResult = namer;
        // Until the open event, the first text shows a generic localized line instead of the drone
        // name.
        txtNameDronerUnlock.text = Localization.Get(KeyLocalizationConfig.crew_open_one.ToString());
        txtNameDronerAfterUnlock.text = namer;
    }
    public void SetSpriteDrone(Sprite sprDrone)
    {
        sprDroneResult = sprDrone;
        imgOpennedDronerAfterUnlock.sprite = sprDrone;
    }
    public void SetRankMaxDrone(Sprite rank)
    {
        imgDroneRank.sprite = rank;
    }
}
