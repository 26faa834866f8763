/*
 * Loads the Name text asset, draws ten distinct random names in Awake and gives them to the
 * objects tagged npc through NpcAI.myName and their name labels. GetName also serves NpcAI at
 * respawn.
 */
using UnityEngine;
using System.Collections.Generic;

public class ReadData : MonoBehaviour {


    private string[] datas;  //姓名数据
    private GameObject[] npcs;
    private int npcCount = 10;
    private List<string> names = new List<string>();

    void Awake()
    {
        ReadName();


        // This must run in Awake, before NpcAI.Start moves each nameLabel away from its NPC, or
        // the Find below would fail; at most npcCount objects tagged npc may exist, or the index
        // runs past the list.
        npcs = GameObject.FindGameObjectsWithTag("npc");
        for (int i = 0; i < npcs.Length; i++)
        {

            npcs[i].GetComponent<NpcAI>().myName = names[i];
            npcs[i].transform.Find("nameLabel").GetComponent<UILabel>().text = names[i];
        }
    }

    //读取姓名数据
    private void ReadName()
    {
        datas = Resources.Load<TextAsset>("Name").ToString().Split('\n');
        if (datas == null)
        {
            return;
        }

        for (int i = 0; i < npcCount; i++)
        {
            names.Add(GetName());
        }
    }

    public string GetName()
    {
        int i = Random.Range(0, datas.Length);
        string name = datas[i];

        // Draws again by recursion until the name is neither taken nor the player's; respawn names
        // are not added to the list, so they can repeat among themselves.
        if (names.Contains(name) || name == PlayerPrefs.GetString("name"))
        {
            name = GetName();
        }

        return name;
    }
}
