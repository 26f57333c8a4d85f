/*
 * Animates a row of green-light images. Every 45 seconds, I_LoopShow picks one of two patterns at
 * random and replaces the running one, kept in coShowLight. Each pattern plays an opening sweep at
 * one second per step, then blinks every light on and off each half second until it is stopped.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using DG.Tweening;

public class LightController : MonoBehaviour
{
    [SerializeField] private Image[] listImageGreenLights;
    private Coroutine coShowLight;

    [SerializeField] private Sprite sprGreenLightOn;
    [SerializeField] private Sprite sprGreenLightOff;

    private void Start()
    {
        Init();
    }

    /// <summary>
    /// Start light controller
    /// </summary>
    public void Init()
    {
        StartCoroutine(I_LoopShow());
    }

    private IEnumerator I_LoopShow()
    {
        int pattern = 0;
        
        while (true)
        {
            // The int overload excludes the maximum, so this is 0 or 1 with equal chance.
            pattern = Random.Range(0, 2);

            switch (pattern)
            {
                case 0:
                    // Stopping the previous pattern first keeps two coroutines from writing the
                    // same sprites.
                    if (coShowLight != null) StopCoroutine(coShowLight);
                
                    coShowLight = StartCoroutine(I_ShowLightOne());
                    break;
                case 1:
                    if(coShowLight != null) StopCoroutine(coShowLight);
                
                    coShowLight = StartCoroutine(I_ShowLightTwo());
                    break;
            }
            
            // The blink phase fills whatever part of each 45-second cycle the opening sweep
            // leaves.
            yield return Yielders.Get(45);
        }
    }


    private IEnumerator I_ShowLightOne()
    {
        int i = 0;
        for (i = 0; i < listImageGreenLights.Length; i++)
        {
            listImageGreenLights[i].sprite = sprGreenLightOff;
        }

        // Each pass lights two neighbours and moves three indexes on: two inside the body and one
        // from the loop. Earlier lights stay on, so with six lights it lights 0 and 1, then 3 and
        // 4.
        for (i = 0; i < listImageGreenLights.Length; i++)
        {
            listImageGreenLights[i].sprite = sprGreenLightOn;
            i += 1;
            if (i < listImageGreenLights.Length)
                listImageGreenLights[i].sprite = sprGreenLightOn;
            yield return Yielders.Get(1f);
            i += 1;
        }
        
        while (true)
        {
            for (i = 0; i < listImageGreenLights.Length; i++)
            {
                listImageGreenLights[i].sprite = sprGreenLightOff;
            }
            
            yield return Yielders.Get(0.5f);
            
            for (i = 0; i < listImageGreenLights.Length; i++)
            {
                listImageGreenLights[i].sprite = sprGreenLightOn;
            }
            
            yield return Yielders.Get(0.5f);
        }
    }

    private IEnumerator I_ShowLightTwo()
    {
        int i = 0;
        int j = 0;

        int counter = 0;
        // Moves a lit pair across the row twice and clears every light before each step; the index
        // jumps as in I_ShowLightOne.
        while (counter < 2)
        {
            for (j = 0; j < listImageGreenLights.Length; j++)
            {

                for (i = 0; i < listImageGreenLights.Length; i++)
                {
                    listImageGreenLights[i].sprite = sprGreenLightOff;
                }
                listImageGreenLights[j].sprite = sprGreenLightOn;
                j += 1;
                if (j < listImageGreenLights.Length)
                    listImageGreenLights[j].sprite = sprGreenLightOn;
                yield return Yielders.Get(1f);
                j += 1;
            }

            counter++;
        }

        // Runs until I_LoopShow stops it or the object is disabled.
        while (true)
        {
            for (i = 0; i < listImageGreenLights.Length; i++)
            {
                listImageGreenLights[i].sprite = sprGreenLightOff;
            }
            
            yield return Yielders.Get(0.5f);
            
            for (i = 0; i < listImageGreenLights.Length; i++)
            {
                listImageGreenLights[i].sprite = sprGreenLightOn;
            }
            
            yield return Yielders.Get(0.5f);
        }
    }
}
