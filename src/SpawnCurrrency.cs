/*
 * The flying currency effect of the reward paths. Spawn pops `amount` copies of the reward icon
 * up at startPos one after another, holds them a moment, then moves each to endPos (the counter
 * in the top bar) and plays the reward's fx there as it lands. Timing comes from DataConfig and
 * runs on unscaled time, so it also plays while the game is paused. Icons and fx are pooled under
 * the global canvas.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SpawnCurrrency : MonoBehaviour
{
    [SerializeField] private Image prefabIcon;
    [SerializeField] private float timeShowFx = 1f;

    private List<Image> listIcon = new List<Image>();
    private Dictionary<GameObject, List<GameObject>> dicFx = new Dictionary<GameObject, List<GameObject>>();

    public void Spawn(Sprite image, GameObject fx, Vector3 startPos, Vector3 endPos, int amount)
    {
        StartCoroutine(ISpawn(image, fx, startPos, endPos, amount));
    }

    private IEnumerator ISpawn(Sprite image, GameObject fx, Vector3 startPos, Vector3 endPos, int amount)
    {
        for (int i = 0; i < amount; i++)
        {
            Image icon = GetIcon();
            icon.sprite = image;
            icon.transform.position = startPos;
            icon.transform.localScale = Vector3.zero;
            icon.gameObject.SetActive(true);
            StartCoroutine(IMoveIcon(icon, fx, startPos, endPos));
            yield return IWait(DataConfig.TIME_DELAY_SPAWN);
        }
    }

    private IEnumerator IMoveIcon(Image icon, GameObject fx, Vector3 startPos, Vector3 endPos)
    {
        Vector3 scale = prefabIcon.transform.localScale;
        float time = 0;
        while (time < DataConfig.TIME_SPAWN)
        {
            time += Time.unscaledDeltaTime;
            icon.transform.localScale = scale * Mathf.Clamp01(time / DataConfig.TIME_SPAWN);
            yield return null;
        }

        yield return IWait(DataConfig.TIME_DELAYMOVE);

        time = 0;
        while (time < DataConfig.TIME_MOVE)
        {
            time += Time.unscaledDeltaTime;
            icon.transform.position = Vector3.Lerp(startPos, endPos, Mathf.Clamp01(time / DataConfig.TIME_MOVE));
            yield return null;
        }
        icon.gameObject.SetActive(false);

        if (fx != null)
        {
            GameObject fxIns = GetFx(fx);
            fxIns.transform.position = endPos;
            fxIns.SetActive(true);
            StartCoroutine(IHideFx(fxIns));
        }
    }

    private IEnumerator IHideFx(GameObject fx)
    {
        yield return IWait(timeShowFx);
        fx.SetActive(false);
    }

    private IEnumerator IWait(float timeWait)
    {
        float time = 0;
        while (time < timeWait)
        {
            time += Time.unscaledDeltaTime;
            yield return null;
        }
    }

    private Image GetIcon()
    {
        for (int i = 0; i < listIcon.Count; i++)
        {
            if (!listIcon[i].gameObject.activeSelf)
            {
                return listIcon[i];
            }
        }
        Image icon = Instantiate(prefabIcon);
        icon.transform.SetParent(DataController.instance.canvasGlobal.transform, false);
        listIcon.Add(icon);
        return icon;
    }

    private GameObject GetFx(GameObject prefabFx)
    {
        List<GameObject> listFx;
        if (!dicFx.TryGetValue(prefabFx, out listFx))
        {
            listFx = new List<GameObject>();
            dicFx.Add(prefabFx, listFx);
        }
        for (int i = 0; i < listFx.Count; i++)
        {
            if (!listFx[i].activeSelf)
            {
                return listFx[i];
            }
        }
        GameObject fx = Instantiate(prefabFx);
        fx.transform.SetParent(DataController.instance.canvasGlobal.transform, false);
        fx.SetActive(false);
        listFx.Add(fx);
        return fx;
    }
}
