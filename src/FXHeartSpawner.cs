/*
 * The heart burst shown when a reward panel pays out (piggy bank, special offer, daily video).
 * SpawnHeartFx throws numberHeart hearts up and out from a UI position; each one flies
 * distanceFly away over timeFly while shrinking, then goes back to the pool. Runs on unscaled
 * time under the global canvas.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FXHeartSpawner : MonoBehaviour
{
    [SerializeField] private GameObject prefabHeart;
    [SerializeField] private int numberHeart = 6;
    [SerializeField] private float distanceFly = 1f;
    [SerializeField] private float timeFly = 0.8f;

    private List<GameObject> listHeart = new List<GameObject>();

    public void SpawnHeartFx(Vector3 position)
    {
        for (int i = 0; i < numberHeart; i++)
        {
            GameObject heart = GetHeart();
            heart.transform.position = position;
            heart.transform.localScale = prefabHeart.transform.localScale;
            heart.SetActive(true);
            Vector3 direction = new Vector3(Random.Range(-1f, 1f), Random.Range(0.5f, 1f), 0);
            StartCoroutine(IFlyHeart(heart, position, position + direction * distanceFly));
        }
    }

    private IEnumerator IFlyHeart(GameObject heart, Vector3 startPos, Vector3 endPos)
    {
        Vector3 scale = prefabHeart.transform.localScale;
        float time = 0;
        while (time < timeFly)
        {
            time += Time.unscaledDeltaTime;
            float percent = Mathf.Clamp01(time / timeFly);
            heart.transform.position = Vector3.Lerp(startPos, endPos, percent);
            heart.transform.localScale = scale * (1 - percent);
            yield return null;
        }
        heart.SetActive(false);
    }

    private GameObject GetHeart()
    {
        for (int i = 0; i < listHeart.Count; i++)
        {
            if (!listHeart[i].activeSelf)
            {
                return listHeart[i];
            }
        }
        GameObject heart = Instantiate(prefabHeart);
        heart.transform.SetParent(DataController.instance.canvasGlobal.transform, false);
        heart.SetActive(false);
        listHeart.Add(heart);
        return heart;
    }
}
