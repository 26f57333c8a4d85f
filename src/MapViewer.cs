/*
 * Builds the scrolling boss map with one card for each level entry except the last. Each new card
 * is inserted first among its siblings, and a coming-soon marker is placed before all of them.
 * UpdateStateLockMap sets every card from the current boss level and scrolls to that card.
 * UpdateNewLevelBoss animates a stage clear and then reveals either the next card or the
 * coming-soon marker. OpenTut blocks going back, waits, shows the tutorial and loads the next
 * scene when it is clicked.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using TMPro;


public class MapViewer : MonoBehaviour
{
	[SerializeField]
	private ScrollRect scroller;
	[SerializeField]
	private Transform parentElement;
	[SerializeField]
	private MapElement mapElement;

	private List<MapElement> listMapElements = new List<MapElement>();

	[SerializeField]
	private BackObj backObj;

	[SerializeField]
	private Button btnClickTut;
	[SerializeField]
	private Button btnBack;

	[SerializeField]
	private GameObject objTut;
	[SerializeField]
	private GameObject objComingSoon;

	public void InitConstant(List<LevelBossData> listData, Sprite[] listAvatarBoss)
	{
		for (int i = 0; i < listData.Count - 1; i++)
		{
			LevelBossData data = listData[i];
			MapElement element = Instantiate(this.mapElement);
			
			// A stored score of -1 falls back to the boss score from the level data.
			int bossScore = PlayerPrefManager.GetScoreBoss(i);
			
			if(bossScore == -1)
			{
				bossScore = data.bossScore;
			}

			element.InitConstant((int)listData[i].typeZone, listAvatarBoss[listData[i].idSpriteBoss]
				, data.nameBoss, data.nameMaps, bossScore.ToString()
				, data.coinReward.ToString(), data.gemReward.ToString());
			listMapElements.Add(element);
			element.transform.SetParent(parentElement, false);
			// Putting each new card at sibling index 0 makes the child order the reverse of the
			// level order.
			element.transform.SetSiblingIndex(0);
		}
		objComingSoon.transform.SetParent(parentElement, false);
		objComingSoon.transform.SetSiblingIndex(0);
	}

	public void OpenTut()
	{
		StartCoroutine(I_OpenTut());
	}

	IEnumerator I_OpenTut()
	{
		backObj.allowBack = false;
		btnBack.interactable = false;
		btnClickTut.onClick.AddListener(OnClickTut);
		yield return Yielders.Get(0.9f);
		objTut.SetActive(true);
		AudioAssistant.Shot("Tut_BossShow");
		// Both tutorial counters are advanced only after the tutorial object is shown.
		MainMenuTutorialManager.TutorialProcess++;
		MainMenuTutorialManager.TutProcess = TUTORIAL_PROCESS.TUT_3;

	}

	void OnClickTut()
	{
		btnClickTut.onClick.RemoveListener(OnClickTut);
		AudioAssistant.Shot("start");
		DataController.instance.GoToNextScene();
	}

	public Vector3 GetCoinTransIndex(int index)
	{
		return listMapElements[index].GetPositionCoin();
	}

	public Vector3 GetGemTransIndex(int index)
	{
		return listMapElements[index].GetPositionGem();
	}

	public void UpdateStateLockMap(int currentLevelBoss)
	{
		for (int i = 0; i < listMapElements.Count; i++)
		{
			// Example: with current level 2, cards 0 and 1 are played and complete, card 2 is
			// played but not complete, and later cards are neither.
			bool isPlayed = i <= currentLevelBoss;
			bool isComplete = i < currentLevelBoss;
			
			listMapElements[i].SetChooseState(currentLevelBoss == i);
			listMapElements[i].InitStateComplete(isPlayed, isComplete);

		}
		// A vertical normalized position of 0 is the bottom of the scroll area. With 5 cards and
		// level 2 the view scrolls to 2 / 4 = 0.5, and the last card maps to 1.
		float centerPos = (float) currentLevelBoss / (float) (listMapElements.Count - 1);
		scroller.verticalNormalizedPosition = centerPos;
		// The coming-soon marker shows only when the current level has gone past the last card.
		objComingSoon.SetActive(currentLevelBoss == listMapElements.Count);
	}

	public void UpdateNewLevelBoss(int newMap)
	{
		StartCoroutine(IUpdateNewLevelBoss(newMap));
	}

	IEnumerator IUpdateNewLevelBoss(int newMap)
	{
		AudioAssistant.Shot("stage_clear_ui");
		backObj.allowBack = false;
		// The card before newMap plays its complete animation, so newMap must be at least 1.
		int oldMap = newMap - 1;
		listMapElements[oldMap].SetCompleteAnim();
		listMapElements[oldMap].SetChooseState(false);
		yield return Yielders.Get(1.5f);


		// When newMap equals the card count there is no next card, so the coming-soon marker
		// appears instead of a scroll.
		if (newMap != listMapElements.Count)
		{
			scroller.DOVerticalNormalizedPos((float) newMap / (float) (listMapElements.Count - 1), 0.5f);
			listMapElements[newMap].InitStateComplete(true, false);
			listMapElements[newMap].SetChooseState(true);
			yield return Yielders.Get(0.5f);
			AudioAssistant.Shot("new_mission");
			listMapElements[newMap].SetUnlockAnim();
		}
		else
		{
			AudioAssistant.Shot("new_mission");
			objComingSoon.SetActive(true);
		}
		// Going back is allowed again only after the whole sequence has finished.
		backObj.allowBack = true;
	}
}
