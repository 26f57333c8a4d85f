/*
 * Enemy HUD controller whose only event handling fades its panel to fully transparent over one
 * second when the boss appears.
 */
using UnityEngine;

public class UI_EnemyController : AbsSceneGamePlayController, IListenObserver { 
	UI_EnemyViewer uiEnemyViewer;

	public override void InitConstant() {
		base.InitConstant();
		uiEnemyViewer = GetComponent<UI_EnemyViewer>();
		uiEnemyViewer.InitConstant(this);

		InitListenObserver();
	}

	public void InitListenObserver() {
		scenePlayController.evenGamePlayManager.OnBossAppear += OnBossAppear;
	}

	public void OnBossAppear() {
		FadePanel(0f);
	}

	public void FadePanel(float value) {
		uiEnemyViewer.FadePanel(value);
	}
}
