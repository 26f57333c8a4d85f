using System;
using UnityEngine;

public abstract class BaseNotify : MonoBehaviour
{
	private void Start()
	{
		dataController = UnityEngine.Object.FindObjectOfType<DataController>();
		MessageController.instance.AddToListMsgSimpleData(this, 2);
		UpdateAllData();
	}

	protected virtual void OnDestroy()
	{
		MessageController instance = MessageController.instance;
		if (instance == null)
		{
			return;
		}
		instance.RemoveFromListMsgSimpleData(this);
	}

	protected virtual void UpdateAllData()
	{
	}

	protected virtual void UpdateData(USER_DATA_SIMPLE typeShow)
	{
	}

	protected void OnSimpleData(USER_DATA_SIMPLE typeShow, params object[] param)
	{
		foreach (USER_DATA_SIMPLE user_DATA_SIMPLE in typeShows)
		{
			if (typeShow == user_DATA_SIMPLE)
			{
				UpdateData(typeShow);
			}
		}
	}

	public Action<int> OnChangeStateNotify;

	public USER_DATA_SIMPLE[] typeShows;

	protected DataController dataController;
}
