/*
 * Shows a one-time name entry panel. If the PlayerPrefs flag inputName is already 1, Start
 * destroys the object; otherwise it wires both buttons and loads the name list. The random button
 * fills the input from that list. Confirm stores a non-empty name under the name key, sets the
 * flag so the panel never appears again, and hides it.
 */
using UnityEngine;

public class InputNameFace : MonoBehaviour {

    private UIButton  randomNameBtn ,confirmBtn;
    private UIInput nameValue;
    private string[] datas;

	void Start () {

        //如果输入过名字直接删除
        if (PlayerPrefs.GetInt("inputName") == 1)
        {
            Destroy(this.gameObject);
            return;
        }

        randomNameBtn = transform.Find("randomNameBtn").GetComponent<UIButton>();
        confirmBtn = transform.Find("confirmBtn").GetComponent<UIButton>();
        randomNameBtn.onClick.Add(new EventDelegate(this, "OnRandomNameClick"));
        confirmBtn.onClick.Add(new EventDelegate(this, "OnConfirmClick"));
        nameValue =  transform.Find("nameLabel").GetComponent<UIInput>();
        //读取名字
        ReadName();
	}


    //随机名字
    private void OnRandomNameClick()
    {
        Menu.BtnMusicManager(randomNameBtn);
        // Random.Range with int bounds excludes the maximum, so every split line can be picked,
        // including an empty one left by a trailing newline.
        nameValue.value = datas[Random.Range(0,datas.Length)];
    }

    //确定名字
    private void OnConfirmClick()
    {
        Menu.BtnMusicManager(confirmBtn);

        // An empty entry leaves the panel open and saves nothing, while a name made only of spaces
        // is accepted.
        if (nameValue.value == string.Empty)
        {
            return;
        }

        PlayerPrefs.SetString("name", nameValue.value);
        PlayerPrefs.SetInt("inputName", 1);
        gameObject.SetActive(false);
    }

    //读取姓名数据
    private void ReadName()
    {
        datas = Resources.Load<TextAsset>("Name").ToString().Split('\n');
        if (datas == null)
        {
            return;
        }
    }
}
