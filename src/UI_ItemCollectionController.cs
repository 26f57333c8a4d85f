/*
 * Shows progress toward the current collection mission as collected/needed next to the mission
 * item's icon, and ticks it complete at the target. Setup reads the needed amount and the saved
 * progress from the data controller, and after that only the OnMissionCollection event updates the
 * panel.
 */
using UnityEngine;
using System.Text;

public class UI_ItemCollectionController : AbsSceneGamePlayController, IListenObserver {
	UI_ItemCollectionViewer itemCollectionViewer;
    StringBuilder sbItemCollection;
    int maxMissionCollection;
    int currentMissionCollection;

    public override void InitConstant() {
		base.InitConstant();

        // With no active mission (index -1) or no remaining amount (-1), the panel is hidden and
        // setup stops, so the viewer, the builder and the event subscription are never set up.
        if (CheckCanShow()) {
            SetActivePanel(true);
        } else {
            SetActivePanel(false);
            return;
        }

		itemCollectionViewer = GetComponent<UI_ItemCollectionViewer>();
		itemCollectionViewer.InitConstant(this);

        sbItemCollection = new StringBuilder();
        maxMissionCollection = dataController.GetAmountNeededMissionCollection();
        currentMissionCollection = dataController.UserProfile.dataPlayer.currentMissionAmountCollection;

        int missionCollectionIndex = dataController.UserProfile.dataPlayer.currentIndexMission;
        var mission = dataController.dataInput.listDataMissions[missionCollectionIndex];
        // The mission's item enum, cast to int, selects the icon.
        var icon = dataController.dataResource.listIconMissions[(int)mission.itemMission];
        SetIcon(icon);
        SetTextItemCollect(currentMissionCollection, maxMissionCollection);

		InitListenObserver();
	}

    bool CheckCanShow() {
        if (dataController.UserProfile.dataPlayer.currentIndexMission == -1) return false;
        if (IsOutOfMission()) return false;
        return true;
    }

    bool IsOutOfMission() {
        return dataController.GetAmountNeededMissionCollection() == -1;
    }

	public void InitListenObserver() {
        scenePlayController.evenGamePlayManager.OnMissionCollection += OnMissionCollection;
	}

    public void SetIcon(Sprite icon) {
        itemCollectionViewer.SetIcon(icon);
    }

    public void SetStateComplete(bool state) {
        itemCollectionViewer.StateComplete(state);
    }

    public void SetTextItemCollect(int amountCollect, int maxCollection) {
        // One builder is cleared and reused for each update; 3 out of 10 gives "3/10".
        sbItemCollection.Remove(0, sbItemCollection.Length);
        sbItemCollection.AppendFormat("{0}/{1}", amountCollect, maxCollection);
        itemCollectionViewer.SetTextItemCollect(sbItemCollection.ToString());
    }
    
    void OnMissionCollection(int amountCollect) {
        SetTextItemCollect(amountCollect, maxMissionCollection);

        // Completion needs an exact match, so a count that jumps past the target does not show the
        // tick.
        if (amountCollect == maxMissionCollection) {
            SetStateComplete(true);
        }
    }
}
