/*
 * Holds the analytics panel's UI references and applies what AnalyticController asks for: typed
 * stat texts, the boss avatar and score, a level-complete mark, mascot text and a slide to the
 * piggy page. Its button sends clicks back to the controller, so InitConstant must run before any
 * click.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class AnalyticView : MonoBehaviour {
	[SerializeField] private Text txtRep;
	[SerializeField] private Text txtDistance;
	[SerializeField] private Text txtDamage;
	[SerializeField] private Text txtBonus;

	[SerializeField] private Image imgAvatar;
	[SerializeField] private Text txtScoreNeed;

	[SerializeField] private GameObject objComplete;
	[SerializeField] private GameObject objX;

	[SerializeField] private GameObject objBossPanel;
    [SerializeField] private GameObject objMascotPanel;

    [SerializeField] private Text txtMascotTalk;

    [SerializeField] private Button btnProcess;

	[SerializeField] RectTransform contentAnalytics;

	AnalyticController controller;

	public void InitConstant (AnalyticController controller) {
		this.controller = controller;

		btnProcess.onClick.AddListener(OnClickProcess);
	}

	public void ShowRep(string repText) {
		txtRep.DOText(repText, 0.5f);
	}

	public void ShowDistance(string distanceText) {
		txtDistance.DOText(distanceText, 0.5f);
	}

	public void ShowDamage(string damageText) {
		txtDamage.DOText(damageText, 0.5f);
	}

	public void ShowBonus(string bonusText) {
		txtBonus.DOText(bonusText, 0.5f);
	}

	public void ShowDataBoss(Sprite avatar, string score) {
		imgAvatar.sprite = avatar;
		txtScoreNeed.text = score;
	}

	public void SetCompleteLevel() {
		// Marks a beaten boss: the gray-scale material and the two marker objects stay on, because
		// nothing in this class turns them off again.
		imgAvatar.material = DataController.instance.dataResource.matGrayScale;
		objX.SetActive(true);
		objComplete.SetActive(true);

		AudioAssistant.Shot ("stage_clear_voice");
	}

    public void SetMascotState(bool isOnMascot) {
        objMascotPanel.SetActive(isOnMascot);
    }

    public void SetMascotTalk(string contentTalk) {
        txtMascotTalk.text = contentTalk;
    }

	public void SetPanelBossState(bool isHasBoss) {
		objBossPanel.SetActive(isHasBoss);
	}

	void OnClickProcess() {
		controller.OnClickProcess();
	}

	public void ChangeContents(int index) {
		// Stops tweens whose target is this component without jumping them to their end values.
		this.DOKill(false);

		// Only index 0 acts: it runs the piggy controller's first setup, tweens the content's x
		// from its offsetMax.x to 720 over 0.3 seconds, and calls the full piggy Init when the
		// tween ends.
		if(index == 0) {
			controller.piggyEndGameController.InitFirst();
			float yAnchor = contentAnalytics.offsetMax.x;

			DOTween.To(()=> yAnchor, x=>yAnchor = x, 720, 0.3f).OnUpdate(()=> {
				contentAnalytics.localPosition = new Vector2(yAnchor, contentAnalytics.localPosition.y);
			}).OnComplete(()=> {
				controller.piggyEndGameController.Init();
			});
		} 
	}
}
