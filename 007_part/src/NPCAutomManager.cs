/*
 * Shows a pet or a player model in a left or right slot, each with its own display camera, while
 * the main game is paused. CreateAutom empties the chosen slot, spawns the model under that slot's
 * Transform, adds NPCAutomAttackController, saves the current game state as the previous one,
 * pauses the game and swaps the main and UI cameras for the slot camera. ResetCamera switches back
 * to the game and UI cameras. ShowSplitScreenEffect runs a short split-screen reveal for whichever
 * slots are filled. LeftAutomObj and RightAutomObj are the shared state that decides which slots
 * count as filled.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// NPC pet自动射击管理脚本.
/// </summary>
public class NPCAutomManager : MonoBehaviour
{

    //单例
    public static NPCAutomManager instance;

    /// <summary>
    /// 机器人位置.
    /// </summary>
    public Transform LeftAutomPosition;
    public Transform RightAutomPosition;
	[HideInInspector]
	public GameObject LeftAutomObj = null;
    [HideInInspector]
    public GameObject RightAutomObj = null;

    public GameObject bulletPrefab;

    public Camera LeftCamera;
    public Camera RightCamera;
    private Camera gameCamera;
    private Camera uiCamera;
    public GameObject petBullects;

    void Awake()
    {
        instance = this;
        // Only the UI camera current at Awake is cached; later calls enable and disable that same
        // camera.
        uiCamera = UICamera.currentCamera;
    }
	void Start () {
        ClearLeftAutom();
        ClearRightAutom();

        LeftCamera.enabled = false;
        RightCamera.enabled = false;
	}

    /// <summary>
    /// gameCamera is assigned only inside CreateAutom, so this should run after at least one
    /// CreateAutom call.
    /// </summary>
    public void ResetCamera()
    {
        LeftCamera.enabled = false;
        RightCamera.enabled = false;
        gameCamera.enabled = true;
        uiCamera.enabled = true;
    }
    /// <summary>
    /// 清除右侧道具.
    /// </summary>
    void ClearRightAutom()
    {
        // Destroy is deferred to the end of the frame, so the old children still exist for the
        // rest of this frame; the slot field is cleared at once.
        foreach (Transform children in RightAutomPosition)
        {
            Destroy(children.gameObject);
        }

        RightAutomObj = null;
    }

    /// <summary>
    /// 清除左侧道具.
    /// </summary>
    void ClearLeftAutom()
    {
        foreach (Transform children in LeftAutomPosition)
        {
            Destroy(children.gameObject);
        }

        LeftAutomObj = null;
    }

	// Update is called once per frame
	void Update () {

        
	}

    /// <summary>
    /// 创建人物或者宠物.
    /// </summary>
    /// <param name="pos">位置 0：宠物 其他：人物</param>
    /// <param name="id">id.</param>
    public void CreateAutom(int pos, int id)
    {
        //pos代表宠物的右位置还是左位置习惯  id指代宠物ID  自动射击就创建宠物  
        if (pos == 0)
        {
            ClearLeftAutom();
            // The pet index is id - 1, so a pet id of 3 asks for model index 2 in its fly form.
            GameObject goPet = PetModelManager.SharedPetModelManager().GetPetModel(id - 1, ModelType.fly);
            //物体父级和位置设置
            goPet.transform.parent = LeftAutomPosition;
            goPet.transform.localPosition = new Vector3(0,0.3f,0);
            goPet.transform.localScale = Vector3.one;
            goPet.transform.localEulerAngles = Vector3.zero;

            PetModelController modelScript = goPet.GetComponent<PetModelController>();

            //添加自动射击脚本，并初始化参数
            NPCAutomAttackController automScript = goPet.AddComponent<NPCAutomAttackController>();
            // Pet slots pass the real id; the player branch below passes -1 instead.
            automScript.SetPos((NPCAutomPos)pos,id);
            // Reads fireInfo from PetModelController without a null check, so the pet model must
            // carry that component.
            automScript.SetFireInfo(modelScript.fireInfo);
           

            //关闭游戏中的摄像机
            gameCamera = Camera.main;
            // The running state is stored before pausing so that a later step can restore it.
            Master.SetPreState(Master.GameState);
            Master.SetState( GameState.Pause );

            gameCamera.enabled = false;
                
            //打开独立展示ui的摄像机
            LeftCamera.enabled = true;
                
            uiCamera.enabled = false;
            LeftAutomObj = goPet;
            
        }
        else
        {
            ClearRightAutom();
			
			// Loads "Players/Player_" plus the id, e.g. id 2 loads "Players/Player_2"; it is
			// instantiated at the origin and then re-parented to the right slot.
			GameObject goNpc = Object.Instantiate(Resources.Load("Players/Player_"+id)) as GameObject;
			
            goNpc.transform.parent = RightAutomPosition;
            goNpc.transform.localPosition = Vector3.zero;
            goNpc.transform.localScale = Vector3.one;
            goNpc.transform.localEulerAngles = Vector3.zero;
			
			goNpc.AddComponent<NPCAutomAttackController>();
			
            goNpc.GetComponent<NPCAutomAttackController>().SetPos((NPCAutomPos)pos, -1);

            //关闭游戏中的摄像机
            gameCamera = Camera.main;
            Master.SetPreState(Master.GameState);
            Master.SetState(GameState.Pause);
            gameCamera.enabled = false;
                
            //打开独立展示ui的摄像机
            RightCamera.enabled = true;
  
            uiCamera.enabled = false;
            RightAutomObj = goNpc;
        }

        // Runs after the model is instantiated, so only assets that are no longer referenced get
        // released.
        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// Local offset of the temporary left split camera: 1.5 up and 3 forward of the slot. With the
    /// rotation below, it turns 180 degrees to look back at the pet.
    /// </summary>
    private Vector3 splitCamLocalPos = new Vector3(0, 1.5f, 3);      // 镜头的截面
    private Vector3 splitCamLocalRot = new Vector3(6, -180, 0);

    /// <summary>
    /// When both slots are filled, RightX is 0.66; when only one is filled, it is 0.5. With both
    /// empty, nothing runs.
    /// </summary>
    public void ShowSplitScreenEffect()
    {
        if (LeftAutomObj == null && RightAutomObj == null)
            return;

        if (LeftAutomObj != null && RightAutomObj != null)
        {
            LeftW = 0.33f;
            RightX = 0.66f;

        }
        else
        {
            LeftW = 0.5f;
            RightX = 0.5f;
        }

        if(LeftAutomObj != null)
            StartCoroutine("ShowLeftSplitCamera");
        if(RightAutomObj != null)
            StartCoroutine("ShowRightSplitCamera");
    }

	float LeftW;
	float RightX;
	
    /// <summary>
    /// The right-slot effect yields one frame and ends without touching any camera.
    /// </summary>
    IEnumerator ShowRightSplitCamera()
    {        
            yield return null;
    }

    IEnumerator ShowLeftSplitCamera()
    {
        // The camera object becomes a sibling of the pet under the left slot, so splitCamLocalPos
        // is measured from the slot.
        GameObject camobj = new GameObject();
        camobj.transform.parent = LeftAutomObj.transform.parent;
        camobj.transform.localPosition = splitCamLocalPos;
        camobj.transform.localScale = Vector3.one;

        LeftAutomObj.transform.localEulerAngles = Vector3.zero;
        // The pet's rotation is reset before the success animation plays, so it faces the slot's
        // forward direction toward the new camera.
        LeftAutomObj.GetComponent<AnimatorControl>().playMissionSuccess(1);
        camobj.transform.localEulerAngles = splitCamLocalRot;

        camobj.AddComponent<Camera>();

        var time = 0.0f;
        yield return null;

        // The viewport's height grows by the frame time on each pass until time passes 1. This
        // takes about one second. Its left edge stays at RightX, e.g. 0.5 when only one slot is
        // filled.
        while (time <= 1)
        {
            time += Time.deltaTime;
            camobj.GetComponent<Camera>().rect = new Rect(RightX, 0, 1, time);
            yield return new WaitForSeconds(Time.deltaTime);
        }

        // The finished view stays for three seconds, then the camera object is destroyed. Nothing
        // else removes it.
        yield return new WaitForSeconds(3);

        Destroy(camobj);
    }

}
