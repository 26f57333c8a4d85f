using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class AbsBossHController : AbsBossController
{

    [Space(25)]
    [Header("BOSS H SETUP")]
    public TypeBoss typeBoss;

    [Header("======== Hud HP =========")]
    [SerializeField]
    protected SpriteRenderer HurtRender;

    #region Attack

    [Header("Thông tin các trạng thái tấn công Boss")]
    public DataInfoAttackBoss infoAttack;


    [Header("Các vị trí bắn trên thân Boss")]
    [SerializeField]
    protected List<SlotAttack> lstSlotAttack;

    protected int numPattern;
    protected int numStateInPattern;
    protected int numSkillInState;
    protected int numSkillPlayed;

    /// <summary>
    /// Check khi nào gun bắn
    /// </summary>
    [HideInInspector]
    public bool isCanRunAttack;


    /// <summary>
    /// Kiểm tra xem state có đang hoạt động hay không
    /// </summary>
    [HideInInspector]
    protected bool isStateRunning;
    private float timer;
    private float timeCoolDownChangeState;

    protected bool isCheckChangePattern;

    #endregion

    private List<int> lstIndexsStateInPattern;
    private int currentIndexState;

    /// <summary>
    /// Script xử lý vận động của boss bắt trược
    /// </summary>
    BossHMoveController moveController;
    public override void InitData()
    {
        base.InitData();

        InitBossH();
    }
    public virtual void InitBossH()
    {
        moveController = GetComponent<BossHMoveController>();
        moveController.Init(this);

        ResetObject();
        isCanRunAttack = false;
        isStateRunning = false;
        lstIndexsStateInPattern = new List<int>();

        isCheckChangePattern = true;

        numPattern = infoAttack.DataBossAttack.Count;
        typePattern = TypePattern.Pattern1;
        InitPattern();

        timer = 0;


        ActiveEffectPattern();
    }
    protected virtual void ResetObject()
    {

    }
    public override void Shoot()
    {
        canUpdateAngleGun = false;
    }
    public override void UpdateState()
    {
        if (!isInit)
        {
            return;
        }

        base.UpdateState();
        UpdateAttack();

        moveController.UpdateMove();
    }
    #region Initital data pattern and weapon
    /// <summary>
    /// Khởi tạo pattern và vận động trong Pattern mới
    /// </summary>
    protected virtual void InitPattern()
    {
        currentIndexState = 0;

        lstIndexsStateInPattern.Clear();

        int count = 0;
        foreach (KeyValuePair<int, StateInfo> keyValue in infoAttack.DataBossAttack[typePattern].allStateInPattern)
        {
            lstIndexsStateInPattern.Add(count);
            count++;
        }

        RandomStateInPattern();

        numStateInPattern = infoAttack.DataBossAttack[typePattern].allStateInPattern.Count;
        numSkillInState = infoAttack.DataBossAttack[typePattern].allStateInPattern[lstIndexsStateInPattern[currentIndexState]].listSkills.Count;
        numSkillPlayed = 0;
        timeCoolDownChangeState = infoAttack.DataBossAttack[typePattern].timeDelayChangeState;

        if (typePattern == TypePattern.Pattern1)
        {
            timer = timeCoolDownChangeState;
        }
        else
        {
            timer = 0;
        }
        InitWeaponsInPattern();


        isStateRunning = false;
    }
    /// <summary>
    /// Xóa toàn bộ weapon cũ và khởi tạo weapon mới
    /// </summary>
    protected virtual void InitWeaponsInPattern()
    {
        //Set lại mảng skill cho mỗi vị trí súng
        for (int i = 0; i < lstSlotAttack.Count; i++)
        {
            lstSlotAttack[i].weapon.listWave.Clear();

            for (int j = 0; j < lstSlotAttack[i].weapon.gameObject.transform.childCount; j++)
            {
                Destroy(lstSlotAttack[i].weapon.gameObject.transform.GetChild(j).gameObject);
            }
        }

        //Khai báo skill cho nẽm vũ khí trên thân
        foreach (KeyValuePair<TypeSkill, string> keyValue in infoAttack.DataBossAttack[typePattern].skillsInPattern)
        {
            string[] indexPoss = keyValue.Value.Split(',');

            for (int i = 0; i < indexPoss.Length; i++)
            {
                int indexSlot = int.Parse(indexPoss[i]);
                if (lstSlotAttack[indexSlot].isSlotDie)
                {
                    continue;
                }
                SetUpSlot(keyValue.Key, indexSlot);
            }
        }
    }
    private void SetUpSlot(TypeSkill typeSkill, int indexSlot)
    {
        //Khởi tạo các kiểu đạn 
        GameObject slot = new GameObject();
        slot.transform.parent = lstSlotAttack[indexSlot].weapon.gameObject.transform;
        slot.transform.localPosition = Vector3.zero;
        switch (typeSkill)
        {

            case TypeSkill.MachineGunDFA:
                slot.AddComponent<DFAWaveMachineGun>();
                break;
            case TypeSkill.RocketStraightDFA:
                slot.AddComponent<DFAWaveRockets>();
                break;
            case TypeSkill.HeliosRocket:
                slot.AddComponent<HeliosRocketWave>();
                break;
            default:
                break;
        }

        //Add skill
        lstSlotAttack[indexSlot].weapon.listWave = new List<UbhBaseShot>();

        switch (typeSkill)
        {

            case TypeSkill.MachineGunDFA:
                lstSlotAttack[indexSlot].weapon.listWave.Add(slot.GetComponent<DFAWaveMachineGun>());
                break;
            case TypeSkill.RocketStraightDFA:
                lstSlotAttack[indexSlot].weapon.listWave.Add(slot.GetComponent<DFAWaveRockets>());
                break;
            case TypeSkill.HeliosRocket:
                lstSlotAttack[indexSlot].weapon.listWave.Add(slot.GetComponent<HeliosRocketWave>());
                break;
            default:
                break;
        }

        lstSlotAttack[indexSlot].weapon.InitBullet(this);

        lstSlotAttack[indexSlot].idUbh = lstSlotAttack[indexSlot].weapon.listWave.Count - 1;
    }
    #endregion
    #region Attack States Handle
    /// <summary>
    /// Xử lý hoạt động đổi attack state
    /// </summary>
    protected virtual void UpdateAttack()
    {
        if (!isCanRunAttack)
        {
            return;
        }
        if (isStateRunning)
        {
            return;
        }

        timer += Time.deltaTime;
        if (timer >= timeCoolDownChangeState)
        {
            timer = 0;
            ///Nếu state hiện tại không có move hoặc đã move xong thì cho phép chạy skill

            isStateRunning = true;

            StartCoroutine(ActiveSkillCorutine());

            if (infoAttack.DataBossAttack[typePattern].allStateInPattern[lstIndexsStateInPattern[currentIndexState]].isHasMove)
            {
                moveController.ActiveMoveInState(infoAttack.DataBossAttack[typePattern].allStateInPattern[lstIndexsStateInPattern[currentIndexState]].movesInState);
            }

        }
    }
    protected IEnumerator ActiveSkillCorutine()
    {
        int numSkillsInState = infoAttack.DataBossAttack[typePattern].allStateInPattern[lstIndexsStateInPattern[currentIndexState]].listSkills.Count;
        for (int i = 0; i < numSkillsInState; i++)
        {
            float timeDelaySkill = infoAttack.DataBossAttack[typePattern].allStateInPattern[lstIndexsStateInPattern[currentIndexState]].listSkills[i].timeDelay;

            yield return new WaitForSeconds(timeDelaySkill);

            ActiveSkill(infoAttack.DataBossAttack[typePattern].allStateInPattern[lstIndexsStateInPattern[currentIndexState]].listSkills[i]);
        }
    }
    /// <summary>
    /// Đến skill delay của an state được đỗ sẽ phát ra từng skill 1
    /// </summary>
    /// <param name="index"></param>
    /// <param name="totalNumSkill"></param>
    protected void ActiveSkillDelay(int index, int totalNumSkill)
    {
        if (infoParameter.hp <= 0)
        {
            return;
        }
        //Nếu màn chơi đã hoàn thành
        if (index >= totalNumSkill)
        {
            return;
        }

        //Kích hoạt skill 1
        ActiveSkill(infoAttack.DataBossAttack[typePattern].allStateInPattern[lstIndexsStateInPattern[currentIndexState]].listSkills[index]);

        index++;
        //Nếu vẫn còn skill được phép đẩy đạn thì đẩy tiếp
        if (index < totalNumSkill)
        {
            float timeDelayNextSkill = infoAttack.DataBossAttack[typePattern].allStateInPattern[lstIndexsStateInPattern[currentIndexState]].listSkills[index].timeDelay;

            Helper.StartActionNotUseCorutines(() =>
            {
                ActiveSkillDelay(index, totalNumSkill);
            }, timeDelayNextSkill);
        }
    }
    /// <summary>
    /// Chuyển sang state sau pattern hoặc chuyển sang pattern mới
    /// </summary>
    protected virtual void ChangeStateInPattern()
    {
        currentIndexState++;
        numSkillPlayed = 0;
        if (currentIndexState >= numStateInPattern)
        {
            RandomStateInPattern();

            currentIndexState = 0;
        }


        timer = 0;
        numSkillInState = infoAttack.DataBossAttack[typePattern].allStateInPattern[lstIndexsStateInPattern[currentIndexState]].listSkills.Count;
    }
    /// <summary>
    /// Nếu pattern có quy định random state thì sẽ set lại
    /// </summary>
    protected void RandomStateInPattern()
    {
        if (!infoAttack.DataBossAttack[typePattern].isRandomState)
        {
            return;
        }

        //Hoán đổi vị trí state trong list lại
        for (int i = 0; i < lstIndexsStateInPattern.Count; i++)
        {
            int a = UnityEngine.Random.Range(0, lstIndexsStateInPattern.Count);
            int b = UnityEngine.Random.Range(0, lstIndexsStateInPattern.Count);
            int temp = lstIndexsStateInPattern[a];
            lstIndexsStateInPattern[a] = lstIndexsStateInPattern[b];
            lstIndexsStateInPattern[b] = temp;
        }
    }

    /// <summary>
    /// Chuyển pattern hoàn hảo hơn. Nếu người chơi đánh quá nhanh thì bỏ qua pattern cũ để chuyển luôn sang pattern mới
    /// </summary>
    protected virtual void ChangePatternOverride()
    {
        float percentHp = infoParameter.hp / infoParameter.hpMax;
        TypePattern newPattern = TypePattern.Pattern2;
        List<HPInPattern> lstHp = new List<HPInPattern>();

        //Lọc ra những pattern có HP < máu hiện tại
        foreach (var value in infoAttack.DataBossAttack)
        {
            HPInPattern hpInPattern;
            hpInPattern = new HPInPattern();
            hpInPattern.HP = value.Value.percentHP;
            hpInPattern.typePattern = value.Key;
            lstHp.Add(hpInPattern);
        }

        //Sắp xếp lại pattern theo thứ tự phần trăm từ cao xuống thấp
        lstHp = Helper.SelectionSortPattern(lstHp);

        //Chọn được pattern phù hợp
        foreach (var value in lstHp)
        {
            if (percentHp > value.HP)
            {
                break;
            }
            else if (percentHp <= value.HP)
            {
                newPattern = value.typePattern;
            }
        }
        typePattern = newPattern;

        InitPattern();
    }
    #endregion
    /// <summary>
    /// Hàm này override để sau thay đổi Pattern thì Play animation của Pattern đó
    /// </summary>
    public override void ChangePattern()
    {
        stateController.SetIndexPattern(typePattern);
    }
    public override void HP(float damage, bool canSpawnItem = true)
    {
        float lastHP = infoParameter.hp;
        base.HP(damage, canSpawnItem);
        if (infoParameter.hp < lastHP && HurtRender != null && HurtRender.enabled)
        {
            float alpha = 0f;

            DOTween.To(() => alpha, x => alpha = x, 0.76f, 0.15f).OnUpdate(() =>
            {
                HurtRender.color = new Color(HurtRender.color.r, HurtRender.color.g, HurtRender.color.b, alpha);
            }).OnComplete(() =>
            {
                DOTween.To(() => alpha, x => alpha = x, 0f, 0.15f).OnUpdate(() =>
                {
                    HurtRender.color = new Color(HurtRender.color.r, HurtRender.color.g, HurtRender.color.b, alpha);
                });
            });
        }
    }
    protected override void HPHandle()
    {
        //isCheckChangePattern == true user luôn phải lắng nghe sự kiện máu thay đổi nếu có thể đổi pattern để đặc biệt trong một số trường hợp máu < máu cần chuyển mà qua được pattern cũ chỉ cần đẩy đạn xong thì sẽ nghĩ 1 tí để đổi pattern để tăng trải nghiệm
        //isCheckChangePattern == false, nếu đang đẩy đạn thì sẽ frezz lại đến khi đẩy đạn xong thì sẽ đổi pattern
        if ((int)typePattern >= numPattern - 1)
        {
            return;
        }

        TypePattern nextPattern = typePattern + 1;
        if (isCheckChangePattern && infoParameter.hp / infoParameter.hpMax <= infoAttack.DataBossAttack[nextPattern].percentHP)
        {
            StartCoroutine(Helper.StartAction(() =>
            {
                ChangePatternOverride();

                ChangePattern();
                isCheckChangePattern = true;

            }, () =>
            {
                return !isStateRunning;
            }));



            aniController.ChangeSkin(skinBreak);
            effectLowHp.SetActive(true);

            AudioAssistant.Shot("explode");

            isCheckChangePattern = false;
        }
    }

    #region Handle Skill Logic
    /// <summary>
    /// Active effect đặc biệt theo từng pattern, VD sương khói bao quanh boss ở pattern 3
    /// </summary>
    protected virtual void ActiveEffectPattern()
    {

    }
    /// <summary>
    /// Active khẩu súng phù hợp và bắn
    /// </summary>
    /// <param name="index"></param>
    protected virtual void ActiveSkill(SlotSkill infoSkill)
    {
        if (lstSlotAttack == null)
        {
            return;
        }
        if (lstSlotAttack.Count <= 0)
        {
            return;
        }
        if (infoSkill.indexPosGun >= lstSlotAttack.Count)
        {
            return;
        }

        if (lstSlotAttack[infoSkill.indexPosGun].isSlotDie)
        {
            return;
        }

        switch (infoSkill.typeSkill)
        {

            case TypeSkill.MachineGunDFA:
                DFAWaveMachineGun machineGunWave = lstSlotAttack[infoSkill.indexPosGun].weapon.listWave[lstSlotAttack[infoSkill.indexPosGun].idUbh] as DFAWaveMachineGun;
                machineGunWave.InitOverride(infoSkill.DFA_MachineGun_Info, infoSkill.indexPosGun, this);

                MachineGunDFA_MoreHandle();
                break;
            case TypeSkill.RocketStraightDFA:
                DFAWaveRockets rocketWave = lstSlotAttack[infoSkill.indexPosGun].weapon.listWave[lstSlotAttack[infoSkill.indexPosGun].idUbh] as DFAWaveRockets;
                rocketWave.InitOverride(infoSkill.DFA_Rocket_Info, infoSkill.indexPosGun, this);
                RocketStraightDFA_MoreHandle();
                break;
            case TypeSkill.HeliosRocket:
                HeliosRocketWave heliosRocketWave = lstSlotAttack[infoSkill.indexPosGun].weapon.listWave[lstSlotAttack[infoSkill.indexPosGun].idUbh] as HeliosRocketWave;

                heliosRocketWave.InitOverride(infoSkill.HeliosRocket, infoSkill.indexPosGun, this);

                RocketHelios_MoreHandle();
                break;
            default:
                break;
        }

        lstSlotAttack[infoSkill.indexPosGun].weapon.listWave[lstSlotAttack[infoSkill.indexPosGun].idUbh].Shoot();
    }
    /// <summary>
    /// Sau khi đẩy xong skill sẽ đổi state
    /// </summary>
    public virtual void OnSkillInStateAttackDone()
    {
        numSkillPlayed++;
        if (numSkillPlayed >= numSkillInState)
        {
            ChangeStateInPattern();

            isStateRunning = false;
        }
    }

    /// <summary>
    /// Xử lý AniController (Boss Controller) riêng từng pattern
    /// </summary>
    public virtual void MachineGunDFA_Animation(float rateShoot, int idPosShoot)
    {

    }
    public virtual void MachineGunDFA_MoreHandle()
    {

    }

    public virtual void RocketStraightDFA_Animation(float rateShoot)
    {

    }
    public virtual void RocketStraightDFA_MoreHandle()
    {

    }
    public virtual void RocketHelios_MoreHandle()
    {

    }
    public virtual void RocketHelios_Effect(int indexGun)
    {

    }
    public virtual void RocketHelios_Animation()
    {

    }
    #endregion
}

/// <summary>
/// Xử lý vận động Beossh
/// </summary>
public class BossHMoveController : MonoBehaviour
{

    InfoMoveInState infoMove;
    AbsBossHController boss;
    float speedMove;

    bool isMoveLoop;
    TypeMoveBossH typeMoveLoop;

    Vector3 posDestination;

    float axisHorizontal = 1;
    float axisVertical = 1;

    Vector3 centerElip;
    Vector3 posAxisHorizontal_X_Right;
    Vector3 posAxisHorizontal_X_Left;

    int currentIndexMoveToPoint;

    float alpha = 0;


    public void Init(AbsBossHController boss)
    {
        this.boss = boss;


        isMoveLoop = boss.infoAttack.isMoveLoop;

        if (isMoveLoop)
        {
            StartCoroutine(Helper.StartAction(() =>
            {
                typeMoveLoop = boss.infoAttack.typeMoveLoop;

                switch (typeMoveLoop)
                {
                    case TypeMoveBossH.MoveToPoint:
                        if (infoMove != null)
                        {
                            InitMoveToPoint();
                        }
                        break;
                    case TypeMoveBossH.MoveElip:
                        speedMove = boss.infoAttack.moveEllipse.speed;
                        InitElip();
                        break;
                    default:
                        break;
                }
            }, () =>
            {
                return boss.isCanRunAttack;
            }));

        }
    }
    public void ActiveMoveInState(InfoMoveInState infoMove)
    {
        this.infoMove = infoMove;

        currentIndexMoveToPoint = 0;

        speedMove = infoMove.speedMove;
        switch (this.infoMove.typeMove)
        {
            case TypeMoveBossH.MoveToPoint:
                InitMoveToPoint();
                break;
            case TypeMoveBossH.MoveElip:
                InitElip();
                break;
            default:
                break;
        }
    }

    public void UpdateMove()
    {
        if (!boss.isCanRunAttack)
        {
            return;
        }
        if (isMoveLoop)
        {
            UpdateMoveLoop();
        }
        else
        {
            UpdateMoveInState();
        }
    }
    #region Update move handle
    void UpdateMoveInState()
    {
        if (infoMove != null)
        {
            switch (infoMove.typeMove)
            {
                case TypeMoveBossH.MoveToPoint:
                    MoveToPointHandle();
                    break;
                case TypeMoveBossH.MoveElip:
                    UpdateMoveElip();
                    break;
                default:
                    break;
            }
        }

    }
    void UpdateMoveLoop()
    {
        switch (typeMoveLoop)
        {
            case TypeMoveBossH.MoveToPoint:
                MoveToPointHandle();
                break;
            case TypeMoveBossH.MoveElip:
                UpdateMoveElip();
                break;
            default:
                break;
        }
    }
    #endregion
    void SetUpAniState(Vector3 currentPos, Vector3 targetPos)
    {
        float timeMove = (Vector2.Distance(currentPos, targetPos) / speedMove);
        if (currentPos.x < targetPos.x)
        {
            boss.aniController.GoRight(timeMove);
        }
        else if (currentPos.x > targetPos.x)
        {
            boss.aniController.GoLeft(timeMove);
        }
        else
        {
            boss.aniController.RunMode();
        }
    }
    private void InitMoveToPoint()
    {
        posDestination.y = infoMove.moveToPoint.posMove.y;
        posDestination.x = boss.sceneController.laneRacingController.GetPosLane(infoMove.moveToPoint.posMove.lane).x;
        ///Từ vị trí Current
        ///                 -> Đến khi tới lane bên trái thì sẽ nghiêng trái
        ///                 -> Đến khi tới lane bên phải hoặc add lane thì sẽ nghiên phải 
        SetUpAniState(transform.position, posDestination);
    }
    void MoveToPointHandle()
    {
        transform.position = Vector3.MoveTowards(transform.position, posDestination, speedMove * Time.deltaTime);
    }

    public virtual void InitElip()
    {
        centerElip = new Vector3(transform.position.x, Helper.GetPointDistanceFromObject(axisVertical / 2, Vector2.down, transform.position).y);

        //Bán phái trục X
        posAxisHorizontal_X_Left = Helper.GetPointDistanceFromObject(axisHorizontal / 2, Vector2.left, centerElip);
        posAxisHorizontal_X_Right = Helper.GetPointDistanceFromObject(axisHorizontal / 2, Vector2.right, centerElip);

        alpha = Mathf.PI / 2;

    }

    void UpdateMoveElip()
    {

        float x = centerElip.x + ((axisHorizontal * 0.5f) * Mathf.Cos(alpha));
        float y = centerElip.y + ((axisVertical * 0.5f) * Mathf.Sin(alpha));
        this.gameObject.transform.position = new Vector3(x, y, 0);

        alpha += speedMove * Time.deltaTime;
    }

}
