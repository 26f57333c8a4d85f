/*
 * Runs the end-game progress panel. InitData stores the game-over controller and shows cash,
 * doubled in the text when the player owns the x2 coin pack, plus diamonds. ShowProcessLevel then
 * animates a percentage onto the view as a fraction between two inspector angles.
 */
using UnityEngine;
using System.Collections;

public class ProgessEndGameCotroller : MonoBehaviour {
	public ProgessEndGameView progessEndGameView;

	GameOverController gameOverController;

	[SerializeField, Range(0f, 360f), Header("Angle start progress")] float minAngle;
	[SerializeField, Range(0f, 360f), Header("Angle end progress")] float maxAngle;

	IEnumerator I_IncreasePercent(int startPercent, int percent) {
		float tempPercent = startPercent;

		// Adds 2 each frame and clamps to the target: from 10 to 15 it shows 12, 14 and 15, and a
		// start above the target shows nothing.
		while(tempPercent <= percent) {
			tempPercent += 2f;
			PercentChange(Mathf.Min(tempPercent, percent));

			yield return null;
		}
	}

	public void InitData(GameOverController controller, int amountCash, int amountDiamond) {
		gameOverController = controller;
		progessEndGameView.Init (this);

		string coin = amountCash.ToString();
        if (DataController.instance.UserProfile.dataPlayer.isBuyX2Coin) {
            coin += " x 2 = " + amountCash * 2;
            progessEndGameView.SetStateGoX2CoinPack(true);
        }
        progessEndGameView.ShowCash(coin);

		string diamond = amountDiamond.ToString();
		progessEndGameView.ShowDiamond (diamond);
	}

	public void ActiveCanvasGroupRival(bool isActive) {
		progessEndGameView.ActiveCanvasGroup (isActive);
	}

	public void ShowProcessLevel(int startPercent, int percentExp) {
		// At max level the label reads 0, but the arc still animates to percentExp.
		progessEndGameView.ShowPercent(DataController.instance.IsMaxLevel()?"0":percentExp.ToString());
		StartCoroutine(I_IncreasePercent(startPercent, percentExp));
	}

	void PercentChange(float percentValue) {
		float percent = percentValue / 100f;
		float minAngleTrigger = minAngle / 360f;
		float maxAngleTrigger = maxAngle / 360f;

		// Maps the percent linearly into the angle range as a fraction of a full turn: with 0 and
		// 270 degrees, 50 percent gives 0.375.
		float positionAdd = minAngleTrigger + (maxAngleTrigger - minAngleTrigger) * percent;

		progessEndGameView.IncreasePercent(positionAdd);
	}

	public void OnCliclSkip() {
		gameOverController.SkipProcess();
	}

	public void DoKillRival(Sprite avatar, string nameRival) {
		progessEndGameView.DoKillRival(avatar, nameRival);
	}

}
