/*
 * Builds and runs the main menu's five-tab bar. InitConstant sizes the tabs from the parent's
 * width, then Init creates one button for each icon. It also hooks crew and lab notification
 * badges and the shop shortcut, and selects the default tab. Tab selection always goes through the
 * HorizontalScrollSnap. Its page-changed event calls ChangeTab, which resizes every button,
 * updates and moves the cursor, plays the tab's sound and reports the index to
 * EventMainMenuManager. Tab indexes are fixed: 0 lab, 1 crew, 2 garage, 3 ranking, 4 shop.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

public class TabViewController : MonoBehaviour
{
    [SerializeField] TabViewButtonElement btnElement;
    List<TabViewButtonElement> listElement = new List<TabViewButtonElement>();

    [SerializeField] RectTransform tabParent;

    private bool isInit;
    private int currentIndexChooser;
    [SerializeField] private Transform transCusor;
    [SerializeField] private Image imgAimCusor;
    [SerializeField] private Text txtAimCusor;
    /// <summary>
    /// Index 2 is the garage tab, which is selected when the menu opens.
    /// </summary>
    private const int defaultCusor = 2;
    [SerializeField] private HorizontalScrollSnap horizontalScroll;
    [SerializeField] DG.Tweening.DOTweenAnimation cusorScale;

    [SerializeField] Sprite[] listSpriteMenu;

    [SerializeField] Sprite[] listSpriteMenuSelected;
    [SerializeField] private CrewNotify crewNotify;
    [SerializeField] private LabNotify labNotify;

    private UISceneMenuController controller;

    /// <summary>
    /// Indexed by tab index, so the order must match the icon arrays and the sounds in ChangeTab.
    /// </summary>
    KeyLocalizationConfig[] keyLocalizationNameLab = { KeyLocalizationConfig.main_lb_lab, KeyLocalizationConfig.main_lb_crew, KeyLocalizationConfig.main_lb_garage, KeyLocalizationConfig.main_lb_ranking, KeyLocalizationConfig.main_lb_shop };
    public void InitConstant(UISceneMenuController controller)
    {
        // Dividing by 5.5 leaves room for one chosen tab at 1.5 times the width. For example, a
        // 550-wide parent gives 100 per tab, and 4 * 100 + 150 = 550.
        TabViewButtonElement.SetDefaultWidth(tabParent.rect.width / 5.5f);
        this.controller = controller;
        Init(listSpriteMenu);
    }

    public void Init(Sprite[] listIcon)
    {

        currentIndexChooser = 0;
        for (int i = 0; i < listIcon.Length; i++)
        {
            var tabButton = Instantiate(btnElement);
            tabButton.transform.SetParent(tabParent, false);
            tabButton.InitConstant(i, listIcon[i], this);
            listElement.Add(tabButton);
        }

        //Notify
        crewNotify.OnChangeStateNotify += CrewNotifyChange;
        crewNotify.Init(DataController.instance);

        labNotify.OnChangeStateNotify += LabNotifyChange;
        labNotify.Init(DataController.instance);
        //End

        horizontalScroll.OnSelectionPageChangedEvent.AddListener(ChangeTab);

        EventMainMenuManager.instance.delegateGoToShop += GoToShop;
        // If the scroll raises the page event here, isInit is still false. ChangeTab then only
        // sets the cursor image and text, without moving the cursor or playing a sound, and the
        // garage sound below is played instead.
        OnChooseElementFromSelection(defaultCusor);

        AudioAssistant.Shot("UI_main_car");

        isInit = true;
    }

    /// <summary>
    /// Index 1 is the crew tab.
    /// </summary>
    public Button GetButtonCrew()
    {
        return listElement[1].btnClicker;
    }

    void CrewNotifyChange(int numberNotify)
    {
        // The badge sprite is looked up by notification count, so the count must be a valid index
        // into the sprite list. A count of 0 hides the badge.
        var notifySprite = DataController.instance.dataResource.listSpriteNumberNofitication[numberNotify];

        var alphaValue = numberNotify > 0 ? 1 : 0;

        listElement[1].OnChangeNotify(alphaValue, notifySprite);
    }

    void LabNotifyChange(int numberNotify)
    {
        var notifySprite=DataController.instance.dataResource.listSpriteNumberNofitication[numberNotify];

        var alphaValue = numberNotify > 0 ? 1 : 0;
      
        listElement[0].OnChangeNotify(alphaValue,notifySprite);
    }

    public void OnChooseElementFromSelection(int index)
    {
        // The scroll snap changes the page, and its OnSelectionPageChangedEvent then calls
        // ChangeTab to update the buttons.
        horizontalScroll.ChangePage(index);
    }

    private void ChangeTab(int index)
    {
        for (int i = 0; i < listElement.Count; i++)
        {
            var isBeChoose = index == i;
            if (isBeChoose)
            {
                listElement[i].OnBeChoose();
            }
            else
            {
                listElement[i].OnBeUnChoose();
            }
        }

        if (!isInit)
        {
            imgAimCusor.sprite = listSpriteMenuSelected[index];
            imgAimCusor.SetNativeSize();
            txtAimCusor.text = Localization.Get(keyLocalizationNameLab[index].ToString());
            currentIndexChooser = index;
            return;
        }
        else
        {
            if (currentIndexChooser != index)
            {
                imgAimCusor.sprite = listSpriteMenuSelected[index];
                imgAimCusor.SetNativeSize();
                txtAimCusor.text = Localization.Get(keyLocalizationNameLab[index].ToString());
                // The cursor is shifted a quarter of the default width, divided by 100, away from
                // the direction of travel. For example, with a width of 100, moving right from tab
                // 1 to tab 3 gives 100 / -4 / 100 = -0.25.
                float valueMove = (TabViewButtonElement.defaultWidthValue / (currentIndexChooser > index ? 4f : -4f)) / 100f;
                var newPosition = listElement[index].transform.position.x + valueMove;
                transCusor.DOMoveX(newPosition, 0.1f);
            }

            // The cursor scale animation restarts even when the same tab is chosen again.
            cusorScale.DORestart();
            currentIndexChooser = index;
        }

        switch (index)
        {
            case 0:
                AudioAssistant.Shot("UI_main_lab");
                
                break;

            case 1:
                AudioAssistant.Shot("UI_main_drone");
                
                break;
                
            case 2:
                AudioAssistant.Shot("UI_main_car");
                
                break;

            case 3:
                AudioAssistant.Shot("UI_main_rank");
                
                break;

            case 4:
                AudioAssistant.Shot("UI_main_shop");
                
                break;
        }

        // This runs only after isInit is set, because the branch above returns before it while the
        // menu is still initialising.
        EventMainMenuManager.instance.OnChangeTabIndex(index);
    }

    public void ShowMascotShop()
    {
        // Index 4 is the shop tab, the same tab GoToShop opens.
        listElement[4].ShowMascot();
    }

    public void GoToShop()
    {
        OnChooseElementFromSelection(4);
    }

    public void GoToLobby()
    {
        // Index 2, the garage tab, serves as the lobby.
        OnChooseElementFromSelection(2);
    }
}
