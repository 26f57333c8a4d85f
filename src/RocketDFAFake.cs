/*
 * A launcher visual for the DFA boss's rockets, driven by a state machine in Update. ChangeSkin
 * sets the Spine skin and rocket colour, and SpawnRockeReal arms the launcher. In Forward it
 * slides down until its local y reaches -1, spawns a real pooled rocket at that point, then jumps
 * back to y 0.5. In Reload it plays the colour's animation while sliding down to 0. The cycle
 * repeats numSpawn times, then calls the done callback and goes idle.
 */
using UnityEngine;
using Spine.Unity;
using static VSCFG;
using UnityEngine.Events;

public class RocketDFAFake : MonoBehaviour
{
    #region AnimClip
    [SerializeField]
    SkeletonAnimation skinAnim;
    [SpineAnimation]
    [SerializeField]
    protected string animSharkNameRed;

    [SpineAnimation]
    [SerializeField]
    protected string animSharkNameGreen;

    [SpineAnimation]
    [SerializeField]
    protected string animSharkNameYellow;

    [SpineSkin]
    [SerializeField]
    protected string SkinNameRed;

    [SpineSkin]
    [SerializeField]
    protected string SkinNameGreen;

    [SpineSkin]
    [SerializeField]
    protected string SkinNameYellow;
    #endregion

    private InfoDFAWaveRocket infoUbh;

    private State state = State.None;

    private UnityAction actionDone;

    TypeRocketDFA typeRocket;

    int numSpawned;
    private void Start()
    {
        // Track 0 is cleared so that no animation plays until a rocket is reloading.
        skinAnim.AnimationState.ClearTrack(0);
    }
    public void PlayAnimShark(bool isPlay)
    {
        if (isPlay)
        {
            // Only Red, Green and Yellow have animations; any other type leaves track 0 as it is.
            switch (typeRocket)
            {
                case TypeRocketDFA.Red:
                    skinAnim.AnimationState.SetAnimation(0, animSharkNameRed, true);
                    break;
                case TypeRocketDFA.Green:
                    skinAnim.AnimationState.SetAnimation(0, animSharkNameGreen, true);
                    break;
                case TypeRocketDFA.Yellow:
                    skinAnim.AnimationState.SetAnimation(0, animSharkNameYellow, true);
                    break;
            }
        }
        else
        {
            skinAnim.AnimationState.ClearTrack(0);
        }
    }

    public virtual void ChangeSkin(TypeRocketDFA type)
    {
        switch (type)
        {
            case TypeRocketDFA.Red:
                skinAnim.skeleton.SetSkin(SkinNameRed);
                break;
            case TypeRocketDFA.Green:
                skinAnim.skeleton.SetSkin(SkinNameGreen);
                break;
            case TypeRocketDFA.Yellow:
                skinAnim.skeleton.SetSkin(SkinNameYellow);
                break;
        }
        // The type is stored even if no skin matched, and PlayAnimShark picks its animation from
        // it.
        typeRocket = type;
    }

    public void SpawnRockeReal(InfoDFAWaveRocket infoUbh, UnityAction actionDone)
    {
        state = State.Forward;

        this.actionDone = actionDone;

        this.infoUbh = infoUbh;
        numSpawned = 0;
        // A numSpawn of 0 is raised to 1, so at least one rocket fires.
        if (this.infoUbh.numSpawn == 0)
        {
            this.infoUbh.numSpawn = 1;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if(state == State.Forward)
        {
            transform.Translate(Vector3.down * 3f * Time.deltaTime);
            if (transform.localPosition.y <= -1f)
            {
                var rocket = ScenePlayController.instance.poolManager.SpawnBullet(13) as RocketDFA;
                rocket.gameObject.transform.position = transform.position;
                rocket.gameObject.SetActive(true);
                rocket.InitShoot(infoUbh, transform.position);
                // The launcher jumps back up to local y 0.5, and Reload slides it down to 0 at 1
                // unit per second, which spaces out consecutive rockets.
                transform.localPosition = 0.5f * Vector3.up;
                state = State.Reload;
                PlayAnimShark(true);
            }
        }
        else if(state == State.Reload)
        {
            transform.Translate(Vector3.down * 1f * Time.deltaTime);
            if (transform.localPosition.y <= 0)
            {
                PlayAnimShark(false);
                numSpawned++;
                // With numSpawn 3, the Forward and Reload cycle runs three times, each firing one
                // rocket, and actionDone runs when the third reload ends.
                if(numSpawned >= infoUbh.numSpawn)
                {
                    actionDone();
                    state = State.None;
                }
                else
                {
                    state = State.Forward;
                }
            }
        }
    }

    /// <summary>
    /// None idles, Forward moves toward the launch point and Reload returns to rest.
    /// </summary>
    public enum State
    {
        None,
        Reload,
        Forward
    }
}
