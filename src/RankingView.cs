/*
 * Renders the leaderboard: a player row, a pool of rival rows under one parent, a floating cursor,
 * and local and season tabs. InitConstant must run first. It computes the cursor's vertical
 * bounds, wires the tab buttons, builds the rival rows and selects the local tab. Rank changes are
 * shown by coroutines that reorder rows by sibling index, refresh every row's index, update the
 * cursor's rank and score, and scroll to the row. Player and rival animations run on separate
 * coroutines, and each one restarts when it is called again. UpdateStateCusor moves the cursor
 * toward the followed row and clamps it while isOnScreen is true.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.Events;
using UnityEngine.UI;

public class RankingView : MonoBehaviour
{
    [SerializeField]
    private Image imgAvatarBoss;
    [SerializeField]
    private Image imgMap;
    [SerializeField]
    private Text txtBossRepPoint;
    [SerializeField]
    private Text txtBossName;
    [SerializeField]
    private Text txtGemAmount;
    [SerializeField]
    private Text txtCoinAmount;
    [SerializeField]
    private Button btnLocal;
    [SerializeField]
    private Button btnSeason;
    [SerializeField]
    private Image imgLocal;
    [SerializeField]
    private Image imgSeason;
    [SerializeField]
    private Sprite sprBeChoose;
    [SerializeField]
    private Sprite sprNotBeChoose;
    [SerializeField]
    private GameObject objectLocal;
    [SerializeField]
    private GameObject objectSeason;
    [SerializeField]
    private RankingCusor rankingCusor;
    [SerializeField]
    private RectTransform rankingCusorTransf;

    /// <summary>
    /// These are set once by InitBoundCusor, in the parent's local space. UpdateStateCusor clamps
    /// the cursor's local y between them.
    /// </summary>
    private float maxHeightCusor;
    private float minHeightCusor;
    [SerializeField]
    private VerticalLayoutGroup rankingLayout;

    [SerializeField]
    private RankingElement PlayerRankingElement;
    [SerializeField]
    private RankingElement rankingElement;
    [SerializeField]
    private Transform transfParentRanking;

    [SerializeField]
    private ScrollRect scroller;

    private List<RankingElement> listRankingElement = new List<RankingElement>();

    private RankingController controller;

    private Coroutine coMoveCusor;
    private Coroutine coMoveCusorRival;

    #region USE when animate ranking change rank
    /// <summary>
    /// -1 means the cursor follows the player row. Any other value is an index into
    /// listRankingElement.
    /// </summary>
    private int indexFollow = -1;
    /// <summary>
    /// When false, clamping is skipped so the cursor can track a rival row outside the bounds.
    /// </summary>
    private bool isOnScreen = true;
    /// <summary>
    /// Units per second for MoveTowards. It is 10 normally and 100 during the first phase of a
    /// rival animation.
    /// </summary>
    private int speedFollow = 10;
    #endregion
    private const float defaultTimeAnim = 1f;

    [SerializeField]
    private GameObject[] listBossAnimObjects;

    [SerializeField]
    private GameObject objBossPanelInfor;

    public void InitConstant(RankingController controller, int numberElement)
    {
        this.controller = controller;
        InitBoundCusor();

        #region
        PlayerRankingElement.InitConstant(controller);

        btnLocal.onClick.AddListener(OnClickLocal);
        btnSeason.onClick.AddListener(OnClickSeason);
        #endregion

        for (int i = 0; i < numberElement; i++)
        {
            RankingElement newRanking = Instantiate(rankingElement);
            newRanking.InitConstant(controller);
            listRankingElement.Add(newRanking);
            newRanking.transform.SetParent(transfParentRanking, false);
        }
        // OnClickLocal also plays the button sound, so initialization plays it once.
        OnClickLocal();
    }
    void OnClickSeason()
    {
        AudioAssistant.Shot("UI_OK_Back");
        objectSeason.SetActive(true);
        objectLocal.SetActive(false);
        imgLocal.sprite = sprNotBeChoose;
        imgSeason.sprite = sprBeChoose;
        // Moving the chosen tab's button to the last sibling draws it above the other tab.
        btnSeason.transform.SetAsLastSibling();
    }
    void OnClickLocal()
    {
        AudioAssistant.Shot("UI_OK_Back");
        objectSeason.SetActive(false);
        objectLocal.SetActive(true);
        imgLocal.sprite = sprBeChoose;
        imgSeason.sprite = sprNotBeChoose;
        btnLocal.transform.SetAsLastSibling();
    }

    public void SetEnableInforBoss(bool isEnable)
    {
        objBossPanelInfor.SetActive(isEnable);
    }
    public void UpdateNumberListRival(int newListAmount)
    {
        if (newListAmount == listRankingElement.Count)
            return;

        int oldAmount = listRankingElement.Count;

        if (newListAmount > listRankingElement.Count)
        {
            // New rows are created, initialized and parented in the same way as in InitConstant.
            for (int i = 0; i < (newListAmount - oldAmount); i++)
            {
                RankingElement newRanking = Instantiate(rankingElement);
                newRanking.InitConstant(controller);
                listRankingElement.Add(newRanking);
                newRanking.transform.SetParent(transfParentRanking, false);
            }
        }
        else
        {
            // Each pass removes at index newListAmount, because every removal shifts the next row
            // into that slot. Going from 10 to 7 rows removes three times at index 7.
            for (int i = newListAmount; i < oldAmount; i++)
            {
                RankingElement elementDelete = listRankingElement[newListAmount];
                listRankingElement.RemoveAt(newListAmount);
                elementDelete.SeftDestroy();
            }
        }
        
    }


    private void InitBoundCusor()
    {
        // For a row height of 100, spacing 10 and parent y 0, the bottom padding is 50. The
        // maximum is -50 and the minimum is -50 - 110 * 4 = -490, so the cursor spans five row
        // positions.
        float heightElement = rankingElement.RecTransf.rect.height;
        rankingLayout.padding.bottom = ((int)heightElement / 2);
        maxHeightCusor = transfParentRanking.localPosition.y - heightElement / 2;
        minHeightCusor = maxHeightCusor - (heightElement + rankingLayout.spacing) * 4;
    }
    public void SetBossAnimObject(int levelBoss)
    {
        // Only the object at levelBoss is active. An out-of-range levelBoss turns all of them off.
        for (int i = 0; i < listBossAnimObjects.Length; i++)
        {
            listBossAnimObjects[i].SetActive((i == levelBoss) ? true : false);
        }

        // If there is no preview for this level, the map keeps its previous sprite.
        if (levelBoss >= DataController.instance.dataResource.listMapPreview.Length)
            return;
        imgMap.sprite = DataController.instance.dataResource.listMapPreview[levelBoss];
    }
    public void UpdateStateCusor()
    {
        Vector3 vec3Target = (indexFollow == -1) ? PlayerRankingElement.RecTransf.position : listRankingElement[indexFollow].RecTransf.position;
        // MoveTowards limits each call's step to Time.deltaTime * speedFollow, so the cursor
        // glides rather than jumps.
        rankingCusorTransf.position = Vector3.MoveTowards(rankingCusorTransf.position, vec3Target, Time.deltaTime * speedFollow);

        Vector3 vec3 = rankingCusorTransf.localPosition;

        if (!isOnScreen)
            return;

        // Clamping uses local y, which matches the space the bounds were computed in.
        if (vec3.y >= maxHeightCusor)
        {
            vec3.y = maxHeightCusor;
        }
        else if (vec3.y <= minHeightCusor)
        {
            vec3.y = minHeightCusor;
        }
        rankingCusorTransf.localPosition = vec3;
    }

    public void SetBossInfor(Sprite avatar, string nameBoss, string amountGem, string amountCoin)
    {
        imgAvatarBoss.sprite = avatar;
        txtBossName.text = nameBoss;
        txtCoinAmount.text = amountCoin;
        txtGemAmount.text = amountGem;
    }

    public void SetPositionPlayerOnBoard(int oldIndex, int index)
    {
        // A running player animation is stopped first, so two animations never reorder the player
        // row at once.
        if (coMoveCusor != null)
            StopCoroutine(coMoveCusor);
        coMoveCusor = StartCoroutine(I_DoAnimChangeRank(oldIndex, index));
    }
    /// <summary>
    /// Hiển thị đối thủ thay đổi trên bảng xếp hạng
    /// </summary>
    /// <param name="oldIndex">Thứ hạng trước khi thay đổi</param>
    /// <param name="index">Thứ hạng sau khi thay đổi</param>
    public void SetPositionRivalOnBoard(int oldIndex, int index, string oldScore, string newScore)
    {
        if (coMoveCusorRival != null)
            StopCoroutine(coMoveCusorRival);
        coMoveCusorRival = StartCoroutine(I_DoAnimChangeRankRival(oldIndex, index, oldScore, newScore));
    }

    IEnumerator I_DoAnimChangeRank(int fromIndex, int toIndex)
    {
        // With fromIndex 0, the first step is skipped. Otherwise, going from 5 to 2, the row is
        // placed at sibling 5, the cursor shows "6" and the scroll snaps. After one second the row
        // moves to sibling 2, the cursor shows "3" and the scroll animates.
        if (fromIndex != 0)
        {
            PlayerRankingElement.RecTransf.SetSiblingIndex(fromIndex);
            UpdateIndexAllElement();
            rankingCusor.SetIndex((fromIndex + 1).ToString());
            FocusToIndex(fromIndex, false);
            yield return Yielders.Get(defaultTimeAnim);
        }

        PlayerRankingElement.RecTransf.SetSiblingIndex(toIndex);
        UpdateIndexAllElement();
        rankingCusor.SetIndex((toIndex + 1).ToString());

        // When the rank is unchanged, the scroll stays where the first step left it.
        if (fromIndex != toIndex)
            FocusToIndex(toIndex, true);
    }

    IEnumerator I_DoAnimChangeRankRival(int fromIndex, int toIndex, string oldScore, string newScore)
    {
        // In the first phase the cursor follows the rival's old row fast and unclamped, showing
        // the old rank and score.
        isOnScreen = false;
        speedFollow = 100;

        indexFollow = fromIndex;
        rankingCusor.SetIndex((fromIndex + 1).ToString());
        FocusToIndex(fromIndex, false);
        SetCusorScore(oldScore, false);

        yield return Yielders.Get(defaultTimeAnim);

        isOnScreen = true;
        speedFollow = 10;
        indexFollow = toIndex;
        // The row is captured before the list is reordered, because fromIndex stops pointing at it
        // afterwards.
        RankingElement rivalElement = listRankingElement[fromIndex];
        RankingState rankingState;
        // A smaller index is a higher rank, so moving from 5 to 2 is UP.
        if (fromIndex == toIndex)
            rankingState = RankingState.STAY;
        else if (fromIndex > toIndex)
            rankingState = RankingState.UP;
        else 
            rankingState = RankingState.DOWN;
        rivalElement.RecTransf.SetSiblingIndex(toIndex);
        ChangeRankIndexListElement(fromIndex, toIndex);
        UpdateIndexAllElement();
        rankingCusor.SetIndex((toIndex + 1).ToString());
        SetCusorScore(newScore);
        FocusToIndex(toIndex, true);

        listRankingElement.RemoveAt(fromIndex);
        // The player row sits among the same siblings. If it is above toIndex, the list index is
        // one less than the sibling index: a player at sibling 2 and a rival moved to sibling 5
        // give list index 4.
        listRankingElement.Insert(PlayerRankingElement.RecTransf.GetSiblingIndex() < toIndex ? toIndex - 1 : toIndex, rivalElement);        

        // After two more seconds the rival's up, down or stay state is shown and the cursor
        // returns to the player row.
        yield return Yielders.Get(defaultTimeAnim * 2);
        rivalElement.SetRankingState(rankingState);
        indexFollow = -1;
    }

    private void ChangeRankIndexListElement(int indexFrom, int indexTo)
    {
        RankingElement rivalElement = listRankingElement[indexFrom];
    }

    void FocusToIndex(int index, bool isSmooth = true)
    {
        int count = listRankingElement.Count;
        // A normalized position of 1 is the top. With 10 rows, index 0 gives 1.0 and index 5 gives
        // 0.5.
        float value = (float)(count - index) / (float)count;
        if (isSmooth)
            scroller.DOVerticalNormalizedPos(value, defaultTimeAnim);
        else
            scroller.verticalNormalizedPosition = value;
    }

    public void SetCusorAndPlayerInfor(Sprite avatar, string namePlayer, string repPoint)
    {
        SetCusorData(avatar, namePlayer);
        SetCusorScore(repPoint);
        PlayerRankingElement.SetDataRankingElement(avatar, namePlayer);
    }

    public void SetScorePlayer(string score)
    {
        PlayerRankingElement.SetRepPoint(score);
    }

    public void SetCusorData(Sprite avatar, string namePlayer)
    {
        rankingCusor.SetBasePlayer(avatar, namePlayer);
    }
    public void SetCusorScore(string repPoint, bool isSmooth = true)
    {
        rankingCusor.SetScorePlayer(repPoint, isSmooth);
    }




    public void SetScoreRival(int index, string score)
    {
        listRankingElement[index].SetRepPoint(score);
        // Row 0 is the top of the board, and its score is also shown in the boss panel.
        if (index == 0)
            txtBossRepPoint.text = score;
    }

    /// <summary>
    /// This is called after each sibling reorder, so the player row and every rival row refresh
    /// their shown index.
    /// </summary>
    public void UpdateIndexAllElement()
    {
        PlayerRankingElement.SetUpIndex();
        for (int i = 0; i < listRankingElement.Count; i++)
        {
            listRankingElement[i].SetUpIndex();
        }
    }

    public void SetDataRival(int index, Sprite avatar, string nameRival)
    {
        // The index refers to listRankingElement, which the rival animation reorders to match the
        // hierarchy.
        listRankingElement[index].SetDataRankingElement(avatar, nameRival);
    }
}
