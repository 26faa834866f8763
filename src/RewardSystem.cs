using UnityEngine;

/// <summary>
/// Weapon system of a fighter in the round, with the weapon points weaponPoint_0..2 as the
/// fighter's own children. The kill streak in serialKill picks one of the three layouts of
/// Guide_RewardSystem. The round has no attack button: a shown spike whose box is on kills by
/// touching.
/// </summary>
public class RewardSystem : MonoBehaviour
{
    public int serialKill;

    private GameObject weaponPoint_0;
    private GameObject weaponPoint_1;
    private GameObject weaponPoint_2;

    private UISprite weaponSprite_0;
    private UISprite weaponSprite_1;
    private UISprite weaponSprite_2;

    public BoxCollider2D attackScope_0;
    public BoxCollider2D attackScope_1;
    public BoxCollider2D attackScope_2;

    /// <summary>
    /// Streak thresholds. Below 2 there is only the front weapon, 2 to 6 gives two side weapons,
    /// and 7 or more gives all three.
    /// </summary>
    private int serialKill_reward_0 = 2;
    private int serialKill_reward_1 = 7;

    private void Awake()
    {
        weaponPoint_0 = transform.Find("weaponPoint_0").gameObject;
        weaponSprite_0 = weaponPoint_0.GetComponent<UISprite>();
        attackScope_0 = weaponPoint_0.GetComponent<BoxCollider2D>();

        weaponPoint_1 = transform.Find("weaponPoint_1").gameObject;
        weaponSprite_1 = weaponPoint_1.GetComponent<UISprite>();
        attackScope_1 = weaponPoint_1.GetComponent<BoxCollider2D>();

        weaponPoint_2 = transform.Find("weaponPoint_2").gameObject;
        weaponSprite_2 = weaponPoint_2.GetComponent<UISprite>();
        attackScope_2 = weaponPoint_2.GetComponent<BoxCollider2D>();
    }

    /// <summary>
    /// Resets the streak to the normal front spike alone. The front box keeps its state: NpcAI
    /// turns it off on death and on again when the respawn ring has drained.
    /// </summary>
    public void Init()
    {
        serialKill = 0;

        weaponSprite_0.spriteName = "突刺_00";
        weaponPoint_0.transform.localPosition = new Vector2(0, 63);
        attackScope_0.offset = new Vector2(0, 31);
        attackScope_0.size = new Vector2(25, 50);
        weaponSprite_0.enabled = true;

        weaponSprite_1.enabled = false;
        weaponSprite_2.enabled = false;
        attackScope_1.enabled = false;
        attackScope_2.enabled = false;
    }

    /// <summary>
    /// After a kill: the weapon layout for the new streak, with the geometry of
    /// Guide_RewardSystem.Attack. Below 2 kills the front spike stays as it is.
    /// </summary>
    public void AddScope()
    {
        if (serialKill >= serialKill_reward_1)
        {
            // The large thrust: a longer front box, 25 by 75 at offset 39.
            weaponSprite_0.spriteName = "大突刺_00";
            attackScope_0.offset = new Vector2(0, 39);
            attackScope_0.size = new Vector2(25, 75);
            ShowWeapon(weaponPoint_0, new Vector2(0, 64), 0);
            ShowWeapon(weaponPoint_1, new Vector2(-42, 51), 45);
            ShowWeapon(weaponPoint_2, new Vector2(42, 51), -45);
        }
        else if (serialKill >= serialKill_reward_0)
        {
            weaponSprite_0.enabled = false;
            attackScope_0.enabled = false;
            ShowWeapon(weaponPoint_1, new Vector2(-22, 63), 30);
            ShowWeapon(weaponPoint_2, new Vector2(22, 63), -30);
        }
    }

    /// <summary>
    /// On death the weapons hide; each collider keeps its state.
    /// </summary>
    public void CloseScope()
    {
        weaponSprite_0.enabled = false;
        weaponSprite_1.enabled = false;
        weaponSprite_2.enabled = false;
    }

    private void ShowWeapon(GameObject weaponPoint, Vector2 pos, float angle)
    {
        weaponPoint.transform.localPosition = pos;
        weaponPoint.transform.localEulerAngles = new Vector3(0, 0, angle);
        weaponPoint.GetComponent<UISprite>().enabled = true;
        weaponPoint.GetComponent<BoxCollider2D>().enabled = true;
    }
}
