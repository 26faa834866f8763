/*
 * Drives up to three weapon points on a body sprite, and how many are used and where they sit
 * depends on the serialKill counter. Awake caches the sprite, sprite animation and 2D box collider
 * of each point and pauses the animations. Init zeroes the counter and hides every sprite and
 * collider. Attack picks one of three tiers from serialKill, then shows, places and plays the
 * matching points. TriggerAttackScope keeps each visible point's collider on only during a window
 * of animation frames. Nothing here increments serialKill; it has to be raised by its caller.
 */
using UnityEngine;

public class Guide_RewardSystem : MonoBehaviour
{
    /// <summary>
    /// Consecutive kill count that selects Attack's tier; only Init resets it here.
    /// </summary>
    public int serialKill;

    /// <summary>
    /// Points 0, 1 and 2 sit at the centre, left and right, going by the positions Attack gives
    /// them: x of 0 for point 0, negative for point 1, positive for point 2.
    /// </summary>
    private GameObject weaponPoint_0;
    private GameObject weaponPoint_1;
    private GameObject weaponPoint_2;

    private UISprite weaponSprite_0;
    private UISprite weaponSprite_1;
    private UISprite weaponSprite_2;

    private UISpriteAnimation weaponAnim_0;
    private UISpriteAnimation weaponAnim_1;
    private UISpriteAnimation weaponAnim_2;

    /// <summary>
    /// Hit colliders, one per point; Attack and Init switch them with their sprites, and
    /// TriggerAttackScope switches them by animation frame.
    /// </summary>
    private BoxCollider2D attackScope_0;
    private BoxCollider2D attackScope_1;
    private BoxCollider2D attackScope_2;

    /// <summary>
    /// Tier thresholds: below 2 only point 0 is used, from 2 to 6 only points 1 and 2, and from 7
    /// upward all three.
    /// </summary>
    private int serialKill_reward_0 = 2;
    private int serialKill_reward_1 = 7;
    private Transform bodySprite;

    /// <summary>
    /// The child names are fixed, so a missing child makes Find return null and the .gameObject
    /// access throws here; the paused animations show no frames until Attack calls Play.
    /// </summary>
    private void Awake()
    {

        bodySprite = transform.Find("bodySprite");

        weaponPoint_0 = bodySprite.Find("weaponPoint_0").gameObject;
        weaponAnim_0 = weaponPoint_0.GetComponent<UISpriteAnimation>();
        weaponSprite_0 = weaponPoint_0.GetComponent<UISprite>();
        attackScope_0 = weaponPoint_0.GetComponent<BoxCollider2D>();

        weaponPoint_1 = bodySprite.Find("weaponPoint_1").gameObject;
        weaponAnim_1 = weaponPoint_1.GetComponent<UISpriteAnimation>();
        weaponSprite_1 = weaponPoint_1.GetComponent<UISprite>();
        attackScope_1 = weaponPoint_1.GetComponent<BoxCollider2D>();

        weaponPoint_2 = bodySprite.Find("weaponPoint_2").gameObject;
        weaponAnim_2 = weaponPoint_2.GetComponent<UISpriteAnimation>();
        weaponSprite_2 = weaponPoint_2.GetComponent<UISprite>();
        attackScope_2 = weaponPoint_2.GetComponent<BoxCollider2D>();

        weaponAnim_0.Pause();
        weaponAnim_1.Pause();
        weaponAnim_2.Pause();
    }

    /// <summary>
    /// Attack checks each sprite's enabled flag to decide whether to place a point, so after Init
    /// the next Attack sets positions and collider shapes afresh.
    /// </summary>
    public void Init()
    {
        serialKill = 0;

        attackScope_0.enabled = false;
        attackScope_1.enabled = false;
        attackScope_2.enabled = false;

        weaponSprite_0.enabled = false;
        weaponSprite_1.enabled = false;
        weaponSprite_2.enabled = false;
    }

    /// <summary>
    /// Hides the sprites only; the colliders and serialKill keep their state.
    /// </summary>
    public void CloseWeaponSprite()
    {
        weaponSprite_0.enabled = false;
        weaponSprite_1.enabled = false;
        weaponSprite_2.enabled = false;
    }

    /// <summary>
    /// Each call re-evaluates the tier, so a changed serialKill takes effect on the next attack
    /// without any other reset.
    /// </summary>
    public void Attack()
    {
        //在连杀次数满足 serialKill_reward_1 次数时
        if (serialKill >= serialKill_reward_1)
        {

            // Top tier: point 0 switches to the 大突刺_ frame set, starting from frame 00.
            weaponSprite_0.spriteName = "大突刺_00";
            weaponAnim_0.namePrefix = "大突刺_";

            // Position and the 25x75 box at offset (0,39) are applied only when point 0 was
            // hidden; if it is still visible from the lowest tier, it keeps that tier's 25x50 box.
            if (!weaponSprite_0.enabled)
            {
                weaponPoint_0.transform.localPosition = new Vector2(0, 64);
                weaponSprite_0.enabled = true;
                attackScope_0.enabled = true;
                attackScope_0.offset = new Vector2(0, 39);
                attackScope_0.size = new Vector2(25, 75);
            }
            weaponAnim_0.Play();

            //攻击范围2开启
            if (!weaponSprite_1.enabled)
            {
                weaponSprite_1.enabled = true;
                attackScope_1.enabled = true;
            }

            //左边武器点
            weaponPoint_1.transform.localPosition = new Vector2(-42, 51);
            // Unlike the middle tier, points 1 and 2 are moved on every call, so they shift from
            // (-22,63) and (22,63) at 30 degrees to (-42,51) and (42,51) at 45 degrees.
            weaponPoint_1.transform.localEulerAngles = new Vector3(0, 0, 45);
            weaponAnim_1.Play();

            //攻击范围3开启
            if (!weaponSprite_2.enabled)
            {
                weaponSprite_2.enabled = true;
                attackScope_2.enabled = true;
            }
            weaponPoint_2.transform.localPosition = new Vector2(42, 51);
            weaponPoint_2.transform.localEulerAngles = new Vector3(0, 0, -45);
            weaponAnim_2.Play();

            return;
        }
        else if (serialKill >= serialKill_reward_0 && serialKill < serialKill_reward_1)
        {
            //正面武器点
            if (weaponSprite_0.enabled)
            {
                // Middle tier, serialKill from 2 to 6: the centre point and its collider are
                // turned off.
                weaponSprite_0.enabled = false;
                attackScope_0.enabled = false;
            }

            //攻击范围2开启
            if (!weaponSprite_1.enabled)
            {
                // Placement happens only when the point is first shown, so a point already visible
                // keeps the 45-degree layout it got in the top tier.
                weaponPoint_1.transform.localPosition = new Vector2(-22, 63);
                weaponPoint_1.transform.localEulerAngles = new Vector3(0, 0, 30);
                weaponSprite_1.enabled = true;
                attackScope_1.enabled = true;
            }

            //攻击范围3开启
            if (!weaponSprite_2.enabled)
            {
                weaponPoint_2.transform.localPosition = new Vector2(22, 63);
                weaponPoint_2.transform.localEulerAngles = new Vector3(0, 0, -30);
                weaponSprite_2.enabled = true;
                attackScope_2.enabled = true;
            }

            weaponAnim_1.Play();
            weaponAnim_2.Play();

            return;
        }
        else
        {

            //正面武器
            weaponSprite_0.spriteName = "突刺_00";
            // Lowest tier, any serialKill below 2 including negative values, uses the 突刺_ frame
            // set.
            weaponAnim_0.namePrefix = "突刺_";
            if (!weaponSprite_0.enabled)
            {
                // The box here is 25x50 at (0,31), shorter than the top tier's 25x75 at (0,39).
                weaponPoint_0.transform.localPosition = new Vector2(0, 63);
                attackScope_0.offset = new Vector2(0, 31);
                attackScope_0.size = new Vector2(25, 50);
                weaponSprite_0.enabled = true;
                attackScope_0.enabled = true;
            }
            weaponAnim_0.Play();
        }
    }

    /// <summary>
    /// A visible point's collider is enabled only on frames 04 to 07 of either frame set and
    /// disabled on any other frame. Hidden points are skipped, so their collider keeps its last
    /// state. The window tracks the animation only as often as this method is called.
    /// </summary>
    public void TriggerAttackScope()
    {
        //武器1
        if (weaponSprite_0.enabled)
        {
            // For example, 突刺_05 enables the collider, while 突刺_03 or 大突刺_08 disable it.
            if (weaponSprite_0.spriteName == "突刺_05" || weaponSprite_0.spriteName == "突刺_06" || weaponSprite_0.spriteName == "突刺_04" || weaponSprite_0.spriteName == "突刺_07"
                 || weaponSprite_0.spriteName == "大突刺_05" || weaponSprite_0.spriteName == "大突刺_06" || weaponSprite_0.spriteName == "大突刺_04" || weaponSprite_0.spriteName == "大突刺_07")
            {
                attackScope_0.enabled = true;
            }
            else
            {
                attackScope_0.enabled = false;
            }
        }

        //武器2
        if (weaponSprite_1.enabled)
        {
            if (weaponSprite_1.spriteName == "突刺_05" || weaponSprite_1.spriteName == "突刺_06" || weaponSprite_1.spriteName == "突刺_04" || weaponSprite_1.spriteName == "突刺_07"
                || weaponSprite_1.spriteName == "大突刺_05" || weaponSprite_1.spriteName == "大突刺_06" || weaponSprite_1.spriteName == "大突刺_04" || weaponSprite_1.spriteName == "大突刺_07")
            {
                attackScope_1.enabled = true;
            }
            else
            {
                attackScope_1.enabled = false;
            }

        }

        //武器3
        if (weaponSprite_2.enabled)
        {

            if (weaponSprite_2.spriteName == "突刺_05" || weaponSprite_2.spriteName == "突刺_06" || weaponSprite_2.spriteName == "突刺_04" || weaponSprite_2.spriteName == "突刺_07"
                || weaponSprite_2.spriteName == "大突刺_05" || weaponSprite_2.spriteName == "大突刺_06" || weaponSprite_2.spriteName == "大突刺_04" || weaponSprite_2.spriteName == "大突刺_07")
            {
                attackScope_2.enabled = true;
            }
            else
            {
                attackScope_2.enabled = false;
            }
        }
    }
}
