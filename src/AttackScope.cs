/*
 * Detects hits through a trigger on a child of a player or an NPC. Start caches the parent's
 * controller by tag. On contact, the other object takes Damage and the owner gets Kill, unless the
 * owner is already damaged or the target NPC is rebirthing.
 */
using UnityEngine;

/// <summary>
/// NPC和玩家 攻击检测
/// </summary>
public class AttackScope : MonoBehaviour {


    private PlayerController playerController;
    private NpcAI npcAI;
    void Start () {
        if (transform.parent.tag == "Player")
        {
            playerController = transform.parent.GetComponent<PlayerController>();
        }
        else if (transform.parent.tag == "npc")
        {
            npcAI = transform.parent.GetComponent<NpcAI>();
        }
	}



    void OnTriggerEnter2D(Collider2D other)
    {
        //如果是对方攻击
        if (other.tag == "Player")
        {

            // A Player contact is handled only through npcAI, so this branch expects the scope's
            // parent to be tagged npc.
            if (npcAI.isDamage == true)
            {
                return;
            }
            other.GetComponent<PlayerController>().Damage();
            npcAI.Kill();
        } 
        else if(other.tag =="npc")
        {
            if (transform.parent.tag == "Player")
            {
                // An owner that is already damaged scores nothing, and a rebirthing NPC cannot be
                // hit.
                if (playerController.isDamage==true|| other.GetComponent<NpcAI>().isRebirth == true)
                {
                    return;
                }
                other.GetComponent<NpcAI>().Damage();
                playerController.Kill();
            }
            else if (transform.parent.tag == "npc")
            {
                if (npcAI.isDamage == true||other.GetComponent<NpcAI>().isRebirth==true)
                {
                    return;
                }
                other.GetComponent<NpcAI>().Damage();
                npcAI.Kill();
            }
        }
    }
}
