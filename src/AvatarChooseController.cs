/*
 * Sets up the avatar and name screen. It builds the view from the avatar count, the saved name and
 * the saved index, then picks a random owned avatar when the saved index is -1, and finally
 * refreshes the lock state of every avatar. Name edits come back from the view through two paths:
 * OnNameChange enables or disables the OK button, and SetUserName saves only names of three or
 * more characters.
 */
using UnityEngine;

public class AvatarChooseController : AbsExtraScreenController
{
    private AvatarChooseView avatarViewer;

    public override void InitConstant()
    {
        avatarViewer = GetComponent<AvatarChooseView>();
        base.InitConstant();
        avatarViewer.InitConstant(this, dataController.dataInput.listDataAvatar.Count,
			dataController.UserProfile.dataPlayer.nameUser, dataController.UserProfile.dataPlayer.avatarIndex);

        // avatar idex = -1, random avatar đã unlock
        if (dataController.UserProfile.dataPlayer.avatarIndex == -1)
		{
			// For a saved index of -1, one owned avatar is drawn at random (the upper bound of
			// Random.Range is exclusive) and its id is mapped through the id table to a grid
			// index. The name is then cleared, which leaves the OK button disabled until a valid
			// name is typed.
			var randomAvatar = dataController.UserProfile.dataPlayer.listAvatarInventory[Random.Range(0, dataController.UserProfile.dataPlayer.listAvatarInventory.Count)];
			SetAvatarIndex(DataConfig.HASH_ID_AVATAR[randomAvatar.id]);
			avatarViewer.InitState(string.Empty);
			OnNameChange(string.Empty);
        } 
        else
		{
			OnNameChange(dataController.UserProfile.dataPlayer.nameUser);
		}

		InitState();
    }
	
	public override void InitState()
	{	
		base.InitState();
		avatarViewer.InitState(dataController.UserProfile.dataPlayer.nameUser);

		// Grid position i and the data entry i describe the same avatar, so the lock state looked
		// up by id is applied to button i.
		for (int i = 0; i < dataController.dataInput.listDataAvatar.Count; i++)
		{
			int idAvatar = dataController.dataInput.listDataAvatar[i].id;
			avatarViewer.SetUnlockStateAvatar(i, dataController.UserProfile.IsThisAvatarUnlocked(idAvatar));
		}
	}

	public void SetUserName(string userName)
	{
		if (userName.Length < 3)
		{
			return;
		}
		dataController.UserProfile.UpdateUserName(userName);
	}

	public void OnNameChange(string userName)
	{
		avatarViewer.SetStateOKButton(userName.Length >= 3);
	}

	public void SetAvatarIndex(int index)
	{
		dataController.UserProfile.UpdateAvatarIndex(index);
		avatarViewer.SetChooseState(index);
		EventMainMenuManager.instance.OnAvatarChange();
	}
}
