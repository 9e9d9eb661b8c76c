using UnityEngine;

//选择难度界面
public class DifficultyChoice : MonoBehaviour {

    public GameObject bac1;
    public GameObject bac2;

    public const string Name = "DifficultyChoicePanel";

    public OpenEggFrom from;

    public static DifficultyChoice instance;
    // Use this for initialization
    void Awake()
    {
        instance = this;
    }


    public static void Show(OpenEggFrom _from)
    {
        UIManager.instance.ShowPanel( Name);
#if UNITY_EDITOR
        if (instance == null) instance = GameObject.Find(Name).GetComponent<DifficultyChoice>();
#endif

        instance.from = _from;
        LTUIInterface.instance.HasChooseDifficult = true;
        instance.RefreshBac();
    }

    public void SetEasy()
    {
        LTUIInterface.instance.UIGameDifficulty = 2;
        RefreshBac();
    }

    public void SetDifficult() 
    {
        LTUIInterface.instance.UIGameDifficulty = 1;
        RefreshBac();
    }

    public void RefreshBac()
    {
        if (LTUIInterface.instance.UIGameDifficulty == 2)
        {
            bac1.SetActive(true);
            bac2.SetActive(false);
        }
        else
        {
            bac1.SetActive(false);
            bac2.SetActive(true);
        }
    }

    //点击关闭   从哪里开始进入的就显示哪里的界面
    public void Close()
    {
        UIManager.instance.HidePanel( Name);
        if (from == OpenEggFrom.RolesUI)
        {
        }
        else if (from == OpenEggFrom.Activity)
        {
            RolesUI.instance.EnterActivity();
        }
        else if (from == OpenEggFrom.Endless)
        {
            RolesUI.instance.EnterEndless();
        }
        else if (from == OpenEggFrom.NewTower)
        {
            RolesUI.instance.EnterTowerEndless();
        }
        else if (from == OpenEggFrom.none)
        {
            UIManager.instance.HidePanel("MainPanel", false);
            RolesUI.Show();
            RolesUI.instance.OnStartGameClick(RolesUI.instance.transform.Find("StartGame_1"));
        }
        else
        {
            RolesUI.instance.StartGame();
        }
    }
}
