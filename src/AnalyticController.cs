/*
 * Drives the end-of-game analytics panel through its view: timed reveals of run stats and boss
 * data, plus a click counter that either shows the piggy content page or closes the game-over
 * screen. InitConstant must run first, since it links the view and the game-over controller that
 * the other methods use.
 */
using UnityEngine;
using System.Collections;

public class AnalyticController : MonoBehaviour {
	[SerializeField] private AnalyticView analyticViewer;
    public PiggyEndGameAnalyticController piggyEndGameController;
	int currentShowAnalytic;
	GameOverController gameOverController;
	public void InitConstant (GameOverController gameOverController) {
		this.gameOverController = gameOverController;
		currentShowAnalytic = 0;
		analyticViewer.InitConstant(this);
	}

	public void ShowUpData(string rep, string distance, string damage, string bonus) {
		StartCoroutine(IShowData(rep, distance, damage, bonus));
	}

	/// <summary>
	/// Each stat waits half a second after the one before, which matches the view's half-second
	/// text tween, so the four values type out in turn over about two seconds.
	/// </summary>
	IEnumerator IShowData(string rep, string distance, string damage, string bonus) {
		ResultCollection result = ResultCollection.Instance;

		analyticViewer.ShowRep(rep);
		yield return Yielders.Get (0.5f);

		analyticViewer.ShowDistance(distance);
		yield return Yielders.Get (0.5f);

		analyticViewer.ShowDamage(damage);
		yield return Yielders.Get (0.5f);

		analyticViewer.ShowBonus(bonus);
	}

	public void ShowUpBossData(Sprite sprBoss, string score, bool isKillBoss) {
		StartCoroutine(I_ShowDataBoss(sprBoss, score, isKillBoss));
	}

	public void SetStateBoss(bool isHasBoss) {
		analyticViewer.SetPanelBossState(isHasBoss);

		if(!isHasBoss) {
			OnClickProcess();
		}
	}

    public void SetMascotState(bool isOn) {
        analyticViewer.SetMascotState(isOn);
    }

    public void SetMascotContentTalk(string talk) {
        analyticViewer.SetMascotTalk(talk);
    }

	IEnumerator I_ShowDataBoss(Sprite sprBoss, string score, bool isKillBoss) {
		analyticViewer.ShowDataBoss(sprBoss, score);

		if(isKillBoss) {
			yield return Yielders.Get(0.5f);
			analyticViewer.SetCompleteLevel();
		}
	}

	/// <summary>
	/// At zero, any piggy state other than PiggyCollectPercent raises the counter to 1, so the
	/// screen closes at once; in that state page 0 is shown first, and the next click closes the
	/// screen.
	/// </summary>
	public void OnClickProcess() {
		if(currentShowAnalytic == 0) {
			StatePiggy statePiggy = Singleton<PiggyController>.Instance.GetStatePiggy();

			if(statePiggy != StatePiggy.PiggyCollectPercent) {
				currentShowAnalytic ++;
			}
		} 

		float maxAnalytic = 1f;

		if(currentShowAnalytic >= maxAnalytic) {
			currentShowAnalytic = 0;
			gameOverController.gameObject.SetActive(false);
		} else {
			analyticViewer.ChangeContents(currentShowAnalytic);
			currentShowAnalytic ++;
		}
	}
}
