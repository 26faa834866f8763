/*
 * Controls an NPC that wanders at constant speed, turns toward anything tagged Player or npc in
 * its trigger at random intervals, and dies and respawns. Start caches components, detaches the
 * name label from the body, picks a random skin and calls Init, which runs again on every respawn.
 * Damage hides the body, drops a death marker, resets this NPC's Billboard timer and schedules
 * Rebirth one second later. Rebirth moves the NPC to a random spot, gives it a new name from
 * ReadData and starts the one-second countdown in RebirthTimer. Kill raises killCount and the
 * RewardSystem streak.
 */
using UnityEngine;

public class NpcAI : MonoBehaviour {

    private ReadData readData;
    private float speed = 0.5f;                   //npc的移动速度
    private RewardSystem rewardSystem;
    private Billboard billboard;
    private Vector2 dir;
    private Rigidbody2D rgd;
    private bool isAttack;
    /// <summary>
    /// Cooldown in seconds, drawn once in Start between 0.5 and 1 and kept for this NPC's whole
    /// life.
    /// </summary>
    private float attackRate;                   //攻击的时间
    private float attackTimer;                  //计时器

    //攻击概率
    private float attackProbability;

    [HideInInspector]
    public bool isDamage;                       //受伤害
    private CircleCollider2D collisionCircle, triggerCircle;
    private UISprite bodySprite;                //身体图片

    //NPC名字
    public Transform nameLabel;
    public string myName;
    /// <summary>
    /// Label position relative to the body, measured once in Start after the label is moved under
    /// the parent.
    /// </summary>
    Vector3 offset;

    //击杀数
    public int killCount;

    Object deathSpritePrefab;

    /// <summary>
    /// Seconds counter that UpdateTimer raises once a second and Init resets on each respawn; Rank
    /// displays it.
    /// </summary>
    public int timer;
    /// <summary>
    /// Counts down from 1 and is used directly as the rebirth sprite's fill amount, so the fill
    /// drains from 1 to 0 over one second.
    /// </summary>
    private float rebirthTimer = 1f;
    private UISprite rebirthSprite;
    public bool isRebirth;

    GameObject deathSprite;
    // Use this for initialization

    void Start()
    {

        readData = transform.parent.GetComponent<ReadData>();
        rewardSystem = this.GetComponent<RewardSystem>();

        //排行面板
        billboard = transform.parent.Find("Camera/Billboard").GetComponent<Billboard>();

        //随机攻击时间
        attackRate = Random.Range(0.5f, 1f);
        rgd = GetComponent<Rigidbody2D>();
        bodySprite = transform.Find("bodySprite").GetComponent<UISprite>();
        collisionCircle = GetComponent<CircleCollider2D>();
        triggerCircle = bodySprite.GetComponent<CircleCollider2D>();

        //把名字的父对象置空
        nameLabel = transform.Find("nameLabel");
        // Moving the label under the parent stops it from turning with the body, so Update copies
        // the position across each frame instead.
        nameLabel.parent = this.transform.parent;
        offset = nameLabel.localPosition - this.transform.localPosition;

        deathSpritePrefab = Resources.Load("deathSprite", typeof(GameObject));

        rebirthSprite = transform.Find("rebirth").GetComponent<UISprite>();

        //随机已经拥有的皮肤
        int randomSkin = Random.Range(0, 18);
        // Random.Range(0,18) yields 0 to 17: a 0 picks one of role_0_freeSkin_0 to _5, and 1 to 17
        // pick role_0_skin_1 to _17.
        if (randomSkin == 0)
        {
            bodySprite.spriteName = "role_0_freeSkin_" + Random.Range(0, 6);
        }
        else
        {
            bodySprite.spriteName = "role_0_skin_" + randomSkin;
        }
        //初始化角色
        Init();
        collisionCircle.enabled = true;    //防止出现场景绑定错误

        //NPC时间随机
        timer = Random.Range(0, 16);
        // This overwrites the 0 that Init just set, so NPCs start with different counts from 0 to
        // 15.
        InvokeRepeating("UpdateTimer", 0f, 1f);
    }

    //初始化角色
    private void Init()
    {
        //初始化角色
        triggerCircle.enabled = true;
        bodySprite.enabled = true;
        collisionCircle.enabled = true;
        rewardSystem.Init();

        isDamage = false;
        isAttack = false;
        // Each component is drawn from -1 to 1, then normalised so the speed is 0.5 whatever the
        // angle.
        dir = new Vector2(Random.Range(-1f, 1f), Random.Range(-1f, 1f));
        rgd.velocity = dir.normalized * speed;
        // Starting the timer at attackRate makes the NPC ready to attack at once.
        attackTimer = attackRate;

        //初始化名字位置
        nameLabel.localPosition = this.transform.localPosition + offset;
        nameLabel.gameObject.SetActive(true);
        timer = 0;
    }


    void UpdateTimer()
    {
        timer++;
    }


    // Update is called once per frame
    void Update()
    {
        transform.Rotate(Vector3.forward, 0.001f * Time.deltaTime);
        nameLabel.localPosition = this.transform.localPosition + offset;

        if (isRebirth)
        {
            RebirthTimer();
        }

        //如果受伤害
        if (isDamage)
        {
            // While isDamage is set, the NPC is held still and skips movement and attack logic
            // until Init clears the flag on respawn.
            Death();
            return;
        }

        // Re-normalising every frame restores a speed of 0.5 after collisions change it.
        rgd.velocity = rgd.velocity.normalized * speed;

        //检测攻击时间
        if (isAttack)
        {
            attackTimer += Time.deltaTime;
            if (attackTimer >= attackRate)
            {
                isAttack = false;
            }
        }
    }

    void OnCollisionEnter2D(Collision2D other)
    {
        if (other.collider.tag == "npc")
        {
            // Pushes the other NPC along this NPC's current velocity.
            other.transform.GetComponent<Rigidbody2D>().velocity = rgd.velocity;
        }
        else if (other.collider.tag == "Player")
        {
            other.collider.transform.GetComponent<Rigidbody2D>().velocity = other.collider.transform.GetComponent<Rigidbody2D>().velocity.normalized * speed;
            // The player keeps its own direction at speed 0.5, while this NPC reverses.
            rgd.velocity = rgd.velocity.normalized * -speed;
        }
        else if (other.collider.tag == "wall")
        {
            rgd.velocity = new Vector2(Random.Range(-1f, 1f), Random.Range(-1f, 1f)).normalized * speed;
        }
    }

    void OnTriggerStay2D(Collider2D other)
    {
        if (isDamage)
        {
            return;
        }

        if (other.tag == "Player" || other.tag == "npc")
        {
            // Once the cooldown has passed, each physics step draws an int from 0 to 7 and only 0
            // passes, a 1 in 8 chance per step.
            if (attackTimer >= attackRate)
            {
                attackProbability = Random.Range(0, 8);

                if (attackProbability < 1)
                {
                    // Faces the target, then adds a random error of -60 to 59 degrees, since the
                    // int overload excludes 60.
                    transform.up = other.transform.position - this.transform.position;
                    transform.localEulerAngles += new Vector3(0, 0, Random.Range(-60, 60));
                    //受伤害时不攻击
                    if (isDamage)
                    {
                        return;
                    }
                    attackTimer = 0;
                    isAttack = true;
                }
            }
        }
    }

    #region 死亡相关
    //死亡
    private void Death()
    {
        // Runs every frame while isDamage is set, until Rebirth calls Init.
        rgd.velocity = Vector3.zero;
        nameLabel.gameObject.SetActive(false);
    }

    private void Rebirth()
    {
        // Respawn names avoid those in ReadData's initial list and the player's stored name.
        nameLabel.GetComponent<UILabel>().text = readData.GetName();
        // With int bounds, each axis lands between -600 and 599.
        transform.localPosition = new Vector2(Random.Range(-600, 600), Random.Range(-600, 600));
        Init();
        isRebirth = true;
        rebirthSprite.gameObject.SetActive(true);
    }

    //受到伤害
    public void Damage()
    {
        isDamage = true;
        rewardSystem.CloseScope();
        bodySprite.enabled = false;

        //刷新死亡图标
        ShowDeathSprite();

        nameLabel.gameObject.SetActive(false);

        collisionCircle.enabled = false;

        rewardSystem.attackScope_0.enabled = false;
        rewardSystem.attackScope_1.enabled = false;

        // Finds this NPC's Billboard entry by Transform and zeroes its timer before Rank re-sorts.
        foreach (var item in billboard.score)
        {
            //在计分面板找到对应的角色
            if (transform == item.Role)
            {
                item.Timer = 0;
            }
        }

        //刷新排行榜数据
        billboard.Rank();
        // Rebirth runs one second later; until then Update keeps calling Death.
        Invoke("Rebirth", 1);
    }
    #endregion


    //造成杀戮
    public void Kill()
    {
        this.killCount++;
        //记录连续杀戮次数
        rewardSystem.serialKill++;
        rewardSystem.AddScope();
    }

    /// <summary>
    /// Each frame the rebirth sprite sits under the parent at the NPC's position, so it does not
    /// turn with the body. When the countdown reaches 0, the sprite returns to the NPC at the
    /// origin with no rotation, refilled and hidden for the next respawn.
    /// </summary>
    private void RebirthTimer()
    {
        //设置重生的物体
        rebirthSprite.transform.parent = this.transform.parent;
        //设置位置
        rebirthSprite.transform.localPosition = this.transform.localPosition;
        rebirthTimer -= Time.deltaTime;
        rebirthSprite.fillAmount = rebirthTimer;
        if (rebirthTimer <= 0)
        {
            rebirthTimer = 1;
            rebirthSprite.fillAmount = 1;
            rebirthSprite.transform.parent = this.transform;
            rebirthSprite.transform.localPosition = Vector2.zero;
            rebirthSprite.transform.localEulerAngles = Vector3.zero;
            rebirthSprite.gameObject.SetActive(false);
            isRebirth = false;

            // Only attackScope_0 is turned back on here.
            rewardSystem.attackScope_0.enabled = true;
        }
    }

    //显示死亡图标
    void ShowDeathSprite()
    {
        deathSprite = Instantiate(deathSpritePrefab, this.transform.parent) as GameObject;
        deathSprite.transform.localPosition = this.transform.localPosition;
    }
}
