/*
 * One row of the ranking panel. Start finds the labels, and half a second later UpdateTimer copies
 * role's timer once: from PlayerController if role is tagged Player, otherwise from NpcAI. role
 * must be assigned by then.
 */
using UnityEngine;

public class Rank : MonoBehaviour {

    public UILabel rankLabel, nameLabel, timerLabel;

    public Transform role;
    void Start()
    {
        rankLabel = GetComponent<UILabel>();
        nameLabel = transform.Find("name").GetComponent<UILabel>();
        timerLabel = transform.Find("timer").GetComponent<UILabel>();

        Invoke("UpdateTimer",0.5f);
    }

    void UpdateTimer()
    {
        if (role.tag == "Player")
        {
            timerLabel.text = role.GetComponent<PlayerController>().timer.ToString();
        }
        else
        {
            timerLabel.text = role.GetComponent<NpcAI>().timer.ToString();
        }
    }
}
