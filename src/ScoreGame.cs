/*
 * Keeps the run's score as three float parts: distance points, enemy-kill points and a bonus. Init
 * reads the boss score cap and the ship's scoring factors, then subscribes to gameplay events.
 * Kills and distance changes update their part and call CalculateScore, which sums and caps the
 * parts and reports the total to the UI and to OnScoreChange listeners. Scoring pauses between a
 * player death and a continue. The rep boost doubles kill points while it is active. On game over
 * or win, each part and the total are passed to ResultCollection.
 */
using UnityEngine;


public class ScoreGame : MonoBehaviour
{
    float pointDistance;
    float pointDamage;
    float pointbonus;
    bool is2xRep = false;

    public int Score { get; set; }
    int tempScore = 0;
    ScenePlayController scenePlayController;
    UIScenePlayView uiPlayView;

    int repBoss;

    float factionPointDestroyEnemy;

    float factionPointDistance;

    public void Init(ScenePlayController scenePlayController, UIScenePlayView uiPlayView)
    {
        this.scenePlayController = scenePlayController;
        this.uiPlayView = uiPlayView;
        var bossLevel = DataController.instance.UserProfile.dataPlayer.levelBoss;
        // A stored value of -1 means no saved score for this boss level, so the score cap falls
        // back to the level data's boss score.
        repBoss = PlayerPrefManager.GetScoreBoss(bossLevel);

        if (repBoss == -1)
        {
            repBoss = DataController.instance.UserProfile.levelBossData.bossScore;
        }

        factionPointDestroyEnemy = scenePlayController.shipController.infoParameterShip.factorPointDestroyEnemy;
        factionPointDistance = scenePlayController.shipController.infoParameterShip.factorPointDistance;

        InitListenObserver();
    }

    private void InitListenObserver()
    {
        scenePlayController.evenGamePlayManager.OnEnemyDie += OnEnemyDie;

        scenePlayController.evenGamePlayManager.OnDistanceChange += OnDistanceChange;

        scenePlayController.evenGamePlayManager.OnGameOver += OnGameSummary;

        scenePlayController.evenGamePlayManager.OnDie += OnPlayerDie;

        scenePlayController.evenGamePlayManager.OnPlayContinues += OnPlayerContinue;

        scenePlayController.evenGamePlayManager.OnWin += OnGameSummary;

        scenePlayController.evenGamePlayManager.OnActiveRepBoost += ActiveRepBoost;

        scenePlayController.evenGamePlayManager.OnDeActiveRepBoost += DeactiveRepBoost;
    }

    public void CalculateScore()
    {
        Score = (int)(pointDistance + pointDamage + pointbonus);
        // The total is clamped to repBoss unless repBoss is -1. For example, parts totalling 1200
        // with repBoss 1000 give a Score of 1000.
        if (Score > repBoss && repBoss != -1)
        {
            Score = repBoss;
        }

        // Once boss spawning has started, the score is still computed but the rival display and
        // OnScoreChange are no longer updated.
        if (scenePlayController.spawnEnemyController.HasBoss())
        {
            return;
        }

        uiPlayView.SetUpRival(Score);

        if (scenePlayController.evenGamePlayManager.OnScoreChange != null)
        {
            scenePlayController.evenGamePlayManager.OnScoreChange(Score);
        }
    }

    private void ActiveRepBoost()
    {
        is2xRep = true;
    }

    private void DeactiveRepBoost()
    {
        is2xRep = false;
    }

    private void OnEnemyDie(AbsEnemyController enemyController, float score)
    {
        if (score <= 0) return;
        // Kills made after the player dies and before a continue add nothing.
        if (playerDie) return;

        // Example: an enemy worth 50 with a factor of 2 and the rep boost active gives (int)(50 *
        // 2 * 2) = 200 points.
        damageAdd = (int)(score * factionPointDestroyEnemy * (is2xRep ? 2 : 1));

        pointDamage += damageAdd;

        SpawnScoreAdd(enemyController, damageAdd);

        this.CalculateScore();
    }

    private void SpawnScoreAdd(AbsEnemyController enemyController, int scoreAdd)
    {
        var scoreAddGO = scenePlayController.poolManager.SpawnGameObj(4);

        scenePlayController.listObjectController.Add(scoreAddGO.GetComponent<AbsObjectController>());

        scoreAddGO.SetActive(true);

        ScoreEnemy scoreEnemy = scoreAddGO.GetComponent<ScoreEnemy>();

        scoreEnemy.Init(enemyController.mTrans.position);

        scoreEnemy.SetScore(scoreAdd);

        scoreEnemy.SetColor(is2xRep);
    }

    int damageAdd;

    bool playerDie = false;

    private void OnDistanceChange(float distance)
    {
        if (playerDie) return;


        // Distance points are recomputed from the total distance, not accumulated, and the bonus
        // is always 10% of them. For example, distance 1000 with factor 0.5 gives 500 points plus
        // a bonus of 50.
        pointDistance = distance * factionPointDistance;
        pointbonus = pointDistance * 0.1f;

        this.CalculateScore();
    }

    public void OnGameSummary()
    {
        // This runs on both OnGameOver and OnWin, so each of those events records the results
        // once.
        ResultCollection.Instance.AddDistance((int)pointDistance);
        ResultCollection.Instance.AddDamage((int)pointDamage);
        ResultCollection.Instance.AddBonus((int)pointbonus);
        ResultCollection.Instance.AddRep(Score);
    }

    public void OnPlayerDie()
    {
        playerDie = true;
    }

    public void OnPlayerContinue()
    {
        playerDie = false;
    }
}
