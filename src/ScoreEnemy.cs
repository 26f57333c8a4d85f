/*
 * Shows a pooled floating "+score" label that fades out and disables itself one second after Init.
 * SetColor picks yellow for doubled rep or white otherwise, and the fade reuses that color,
 * changing only its alpha.
 */
using UnityEngine;
using System.Collections;
using System.Text;

public class ScoreEnemy : AbsObjectController {
    private StringBuilder sbScore;

    private static readonly Color COLOR_NORMAL = new Color(1f, 1f, 1f, 1f);
    private static readonly Color COLOR_x2_REP = new Color(1f, 1f, 0f, 1f); // Yellow
    
    [SerializeField]
    private TextMesh textMesh;
    private Color colorPlay;

    private readonly string ADD = "+";
    private readonly string TURN_OFF_OBJECT = "OffGameObject";
    
    public override void InitFisrt(int id, ObjectPoolManager poolManage) {
        base.InitFisrt(id, poolManage);

        // Putting the text mesh on the UI sorting layer makes it draw with UI elements.
        textMesh.GetComponent<MeshRenderer>().sortingLayerName = "UI";
        textMesh.GetComponent<MeshRenderer>().sortingOrder = 0;

        sbScore = new StringBuilder();
    }

    public override void Init(Vector3 posStart) {
        base.Init(posStart);
        // The string must match OffGameObject, which Invoke finds by name.
        Invoke(TURN_OFF_OBJECT, 1f);
        StartCoroutine(FadeColorText());
    }

    /// <summary>
    /// Waits 0.1 s, then cuts alpha by 0.1 every 0.1 s from 1 down to about 0.1, ending close to
    /// the one-second deactivation.
    /// </summary>
    IEnumerator FadeColorText() {
        yield return Yielders.Get(0.1f);
        float alpha = 1f;
        while(alpha > 0.1f) {
            alpha -= 0.1f;
            this.colorPlay.a = alpha;
            this.textMesh.color = colorPlay;
            yield return Yielders.Get(0.1f);
        }
    }
    private void OffGameObject() {
        this.gameObject.SetActive(false);
    }

    public void SetScore(int score) {
        // The builder is cleared and reused, so a score of 25 yields "+25" without a new builder.
        sbScore.Remove(0, sbScore.Length);
        sbScore.Append(ADD);
        sbScore.Append(score);
        textMesh.text = sbScore.ToString();
    }

    public void SetColor(bool isX2Rep) {
        colorPlay = isX2Rep ? COLOR_x2_REP : COLOR_NORMAL;
        textMesh.color = colorPlay;
    }
    
}
