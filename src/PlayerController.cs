/*
 * Moves a player at a constant speed of 0.5 that turns in a random direction when it hits a wall,
 * until Damage is called. Start finds components on the player and under its parent's Camera
 * child, loads name, skin and stats from PlayerPrefs, then calls Init to set the first velocity
 * and show the body, collider and label. Damage hides these, spawns a death sprite and sets
 * isDamage, after which Update stops the body every frame. Kill advances the kill streak through
 * RewardSystem and updates the stored records.
 */
using UnityEngine;
public class PlayerController : MonoBehaviour
{
    RewardSystem rewardSystem;
    Billboard billboard;
    GameFace gameFace;
    CameraFollow cameraFollow;
    Rigidbody2D rgd;
    UISprite bodySprite;
    CircleCollider2D circleCollider;
    public bool isDamage;
    public UILabel nameLabel;
    Vector3 offset;
    public int killCount;
    public AudioSource attackAudio;
    Object deathSpritePrefab;
    public int timer;
    int highest;
    int total;
    GameObject deathSprite;
    private void Awake()
    {
        Application.targetFrameRate = 70;
    }
    float speed = 0.5f;

    void Start()
    {
        attackAudio = GetComponent<AudioSource>();
        attackAudio.time = 0.2f;
        attackAudio.volume = PlayerPrefs.GetFloat("music_1");
        rewardSystem = GetComponent<RewardSystem>();
        billboard = transform.parent.Find("Camera/Billboard").GetComponent<Billboard>();
        gameFace = transform.parent.Find("Camera").GetComponent<GameFace>();
        circleCollider = GetComponent<CircleCollider2D>();
        bodySprite = transform.Find("bodySprite").GetComponent<UISprite>();
        rgd = GetComponent<Rigidbody2D>();
        cameraFollow = transform.parent.Find("Camera").GetComponent<CameraFollow>();
        nameLabel = transform.Find("nameLabel").GetComponent<UILabel>();
        nameLabel.text = PlayerPrefs.GetString("name");
        // Reparenting keeps the label's world position, so subtracting the player's local position
        // leaves its offset from the player, which Update adds back each frame.
        nameLabel.transform.parent = transform.parent;
        nameLabel.transform.localPosition = nameLabel.transform.localPosition - transform.localPosition;
        offset = nameLabel.transform.localPosition;
        deathSpritePrefab = Resources.Load("deathSprite", typeof(GameObject));
        // The default skin is replaced by one of six free skins, numbered 0 to 5, because the
        // integer Random.Range excludes 6.
        if (PlayerPrefs.GetString("useSkin") == "role_0_skin_0")
        {
            bodySprite.spriteName = "role_0_freeSkin_" + Random.Range(0, 6);
        }
        else 
        {
            bodySprite.spriteName = PlayerPrefs.GetString("useSkin");
        }
        Init();

        highest = PlayerPrefs.GetInt("highest");
        int oldRound = PlayerPrefs.GetInt("round");
        // Each Start adds one to the stored round count.
        oldRound++;
        PlayerPrefs.SetInt("round",oldRound);
        // timer counts seconds: the first increment runs at once, then one more each second.
        InvokeRepeating("UpdateTimer",0,1);
    }
    void Init() {

        cameraFollow.FollowToRebirthPos(transform.localPosition);
        rewardSystem.Init();
        bodySprite.enabled = true;

        // A random direction scaled to length speed; Update keeps this magnitude.
        rgd.velocity = new Vector2(Random.Range(-1f, 1f), Random.Range(-1f, 1f)).normalized * speed;

        isDamage = false;
        GetComponent<CircleCollider2D>().enabled = true;

        nameLabel.gameObject.SetActive(true);
    }
    void UpdateTimer(){
        timer++;
    }
    void Update()
    {

        // The label is placed before the damage check, so it follows the player even on frames
        // that return early.
        nameLabel.transform.localPosition = offset + transform.localPosition;

        // Once Damage has run, every frame zeroes the velocity and returns before the speed is
        // restored.
        if (isDamage)
        {
            Death();
            return;
        }

        // Collisions can change the magnitude, so normalizing holds the player at speed 0.5 in its
        // current direction.
        rgd.velocity = rgd.velocity.normalized * speed;

    }

    void OnCollisionEnter2D(Collision2D other)
    {
        if (other.collider.tag == "wall")
        {
            rgd.velocity = new Vector2(Random.Range(-1f, 1f), Random.Range(-1f, 1f)).normalized * speed;
        }
    }

    void Death()
    {
        rgd.velocity = Vector3.zero;

    }
    public void Damage()
    {
        isDamage = true;

        rewardSystem.CloseScope();

        bodySprite.enabled = false;

        ShowDeathSprite();

        nameLabel.gameObject.SetActive(false);

        circleCollider.enabled = false;
    }
    public void Kill()
    {
        killCount++;
        rewardSystem.serialKill++;
        rewardSystem.AddScope();

        gameFace.ShowSerialKill(rewardSystem.serialKill);
        // highest is read only once in Start, so every kill that pushes a streak past the record
        // from the start of the round writes it again.
        if (rewardSystem.serialKill > highest)
        {
            PlayerPrefs.SetInt("highest", rewardSystem.serialKill);
        }
        // The lifetime total is read from PlayerPrefs on each kill, then incremented and saved.
        total = PlayerPrefs.GetInt("total");
        total++;
        PlayerPrefs.SetInt("total",total);
    }

    void ShowDeathSprite()
    {
        deathSprite = Instantiate(deathSpritePrefab, transform.parent) as GameObject;
        deathSprite.transform.localPosition = transform.localPosition;
    }

}
