/*
 * Relays main-menu events between screens that do not reference each other. A screen subscribes to
 * a public delegate field, and another screen calls the matching On method, which passes its
 * arguments on only when a handler is set. An event with no listener is simply dropped.
 * SceneMenuController.Start calls Init to publish the static instance before the menu UI is
 * created.
 */
using System;
using UnityEngine;

public class EventMainMenuManager : MonoBehaviour
{
    /// <summary>
    /// Static, so after the menu scene unloads it still holds the destroyed component until Init
    /// runs again, and Unity reports it as equal to null.
    /// </summary>
    public static EventMainMenuManager instance; 
    
    public void Init()
    {
        instance = this;
    }

    public void OnNewSpecialOfferCountDone()
    {
        if (delegateOnSpecialOfferCountDone != null)
        {
            delegateOnSpecialOfferCountDone();
        }
    }
    
    public void OnNewMapUpdate()
    {
        if (delegateOnUpdateNewMap != null)
        {
            delegateOnUpdateNewMap();
        }
    }
    
    public void OnExtraScreenClose(bool isShowMainMenu)
    {
        if (delegateOnExtraScreenClose != null)
        {
            delegateOnExtraScreenClose(isShowMainMenu);
        }
    }


    /// <summary>
    /// Goes to delegateOnChangeTabViewIndex, which is separate from the delegateChangeTabIndex used
    /// by OnChangeTabIndex, so subscribers must pick the right one.
    /// </summary>
    public void OnChangeTabViewIndex(int index)
    {
        if (delegateOnChangeTabViewIndex != null)
        {
            delegateOnChangeTabViewIndex(index);
        }
    }

    /// <summary>
    /// isHighPreority defaults to false, so the back-button path in SceneMenuController, which
    /// passes only 8, opens the panel at normal priority.
    /// </summary>
    public void OnClickOpenExtraPanel(int index, bool isHighPreority = false)
    {
        if (delegateOnClickOpenExtraPanel != null)
        {
            delegateOnClickOpenExtraPanel(index, isHighPreority);
        }
    }

    public void OnClickSpecialButton()
    {
        if (delegateOnClickSpecial != null)
        {
            delegateOnClickSpecial();
        }
    }

    public void OnDailyRewardStateChange()
    {
        if (delegateOnStateAvailableDailyRewardChange != null)
        {
            delegateOnStateAvailableDailyRewardChange();
        }
    }
    
    public void OnDailyRewardTimeChange(TimeSpan timeSpan)
    {
        if (delegateOnDailyRewardTimeChange != null)
        {
            delegateOnDailyRewardTimeChange(timeSpan);
        }
    }
    
    public void OnCarChange()
    {
        if (delegateOnCarChange != null)
        {
            delegateOnCarChange();
        }
    }

    public void OnChangeTabIndex(int index)
    {
        if (delegateChangeTabIndex != null)
        {
            delegateChangeTabIndex(index);
        }
    }

    public void OnAvatarChange()
    {
        if (delegateOnAvatarChange != null)
        {
            delegateOnAvatarChange();
        }
    }
    
    public void OnGoToShop()
    {
        if (delegateGoToShop != null)
        {
            delegateGoToShop();
        }
    }

    public void OnSpecialTimeChange(TimeSpan spaner)
    {
        if (delegateOnSpecialTimeChange != null)
        {
            delegateOnSpecialTimeChange(spaner);
        }
    }

    /// <summary>
    /// Passes the pack id and sale index on unchanged.
    /// </summary>
    public void OnSetSalePack(int idPack, int indexSale)
    {
        if(delegateSetSalePack != null) delegateSetSalePack(idPack, indexSale);
    }

    /// <summary>
    /// These fields are public, so a subscriber that assigns with = replaces every earlier handler,
    /// while += adds to them.
    /// </summary>
    public MethodOneInt delegateOnChangeTabViewIndex;
    public MethodOneInt delegateChangeTabIndex;
    public MethodOneIntOneBool delegateOnClickOpenExtraPanel;
    public NormalMethod delegateOnCarChange;

    public NormalMethod delegateOnAvatarChange;
    public NormalMethod delegateGoToShop;

    public NormalMethod delegateOnUpdateNewMap;
    public NormalMethod delegateOnClickSpecial;
    public NormalMethod delegateOnStateAvailableDailyRewardChange;
    public NormalMethod delegateOnSpecialOfferCountDone;
    /// <summary>
    /// Receives whether the main menu should show again after the extra screen closes.
    /// </summary>
    public LogicMethod delegateOnExtraScreenClose;
    
    public NormalWithTimeSpan delegateOnSpecialTimeChange;
    public NormalWithTimeSpan delegateOnDailyRewardTimeChange;
    
    public MethodWithTwoInt delegateSetSalePack;
	
	
    public delegate void NormalWithTimeSpan(TimeSpan timeSpan);

    public delegate void LogicMethod(bool isTrue);
    public delegate void MethodOneInt(int index);

    public delegate void MethodOneIntOneBool(int index, bool booling);
    public delegate void NormalMethod();

    public delegate void MethodWithTwoInt(int indexOne, int indexTwo);
    
    
}
