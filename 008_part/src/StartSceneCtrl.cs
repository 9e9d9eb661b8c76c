/*
 * Drives the start scene's camera and role models. Start shows the privacy prompt, the opening
 * cutscene with a skip panel, or neither, then plays the first row's select animations. Role
 * switching either swaps one model on the boat, where CreateRoles, PlayPlayer2Anima and
 * DestroyPlayer keep player1 as the shown model and player2 as the incoming one, or, when
 * isCameraMove is set, plays camera clips between two arrays of placed models. Other methods move
 * the camera between role, pet and level views through MoveTo, and CreatePet rebuilds a pet under
 * Pet/PetPosition.
 */
using UnityEngine;
using System.Collections;

public class StartSceneCtrl : MonoBehaviour
{
    //主相机
    public GameObject sceneCamera;

    public float durTime = 1f;

    public Transform Boat;

    /// <summary>
    /// Update lerps the camera between cameraPosition and cameraLookRidePosition, and ridePosition
    /// is the point it looks at during that lerp.
    /// </summary>
    Vector3 cameraPosition = new Vector3(-13.03f, 3.59f, 10.29f);

    Vector3 ridePosition = new Vector3(-796.6f, -3.59f, -77f);

    Vector3 cameraLookRidePosition = new Vector3(-8.59f, 4.31f, 12.46f);
    
    /// <summary>
    /// player1 is the model currently shown. player2 is the latest model made by PlayPlayer2Anima,
    /// which DestroyPlayer promotes to player1 after durTime.
    /// </summary>
    private GameObject player1;
    private GameObject player2;

    private GameObject Pet;

    public float tweenTime = 0.5f;

    public Transform[] playerCameraPosition;
    /// <summary>
    /// Camera clip names, indexed by AnimaIndex % 5 in PlayPlayerChoice.
    /// </summary>
    string[] animations = { "Player12", "Player23", "Player34", "Player41", "Player11" };

    /// <summary>
    /// Paired by index with lookRotations in GoNowPlayer. Both arrays start with four entries, so
    /// as initialised here, id must be 0 to 3.
    /// </summary>
    public Vector3[] lookPositions = {
                                         new Vector3( -2.729f, 4.187f, 13.5806f),
                                         new Vector3( -4.2247f, 4.18736f, 11.1961f),
                                         new Vector3( -8.486f, 5.7767f, 17.4705f),
                                         new Vector3( -13.81f, 3.5191f, 9.07281f)
                                     };

    public Vector3[] lookRotations = {
                                         new Vector3( 0, 179f, 0 ),
                                         new Vector3(0, 207.44f, 0 ),
                                         new Vector3( 13.7537f, 198.1f, 359.209f),
                                         new Vector3( 334.804f, 131.649f, 358.679f)
                                     };

    /// <summary>
    /// In PlayPlayerChoice, indices below PlayerArray1.Length pick from this array, and the rest
    /// pick from PlayerArray2, offset by that length.
    /// </summary>
    public GameObject[] PlayerArray1;

    public GameObject[] PlayerArray2;


    int roleIndex;

    /// <summary>
    /// SetMovePre sets this to true and SetMoveNext sets it to false. CreateRoles uses it to choose
    /// which neighbour index the outgoing model plays.
    /// </summary>
    bool isLeftClick = false;
    public bool isCameraMove;

    public GameObject posA;
    public GameObject CGStartPrefab;
    public GameObject CGSelectRolePrefab;

    bool showModelWithWeapon = false;

    UIAnimatorControl anima1;

    bool isLookRide = false;
    bool isLookPet = false;

    bool isLookXiaoxinFromeRide = false;

    float beginTime;

    public void Start()
    {
        #region 初始情景动画
        // The privacy prompt takes precedence: while isAgreePrivacy is not 1, neither the cutscene
        // nor the skip panel is shown.
        if (PlayerUtils.GetInt("isAgreePrivacy") != 1)
        {
            UserPrivacyUI.Show();
        }
        else if (!LTUIInterface.instance.IsCgStartPlay)
        {
            GameObject cgStart = Instantiate(CGStartPrefab) as GameObject;

            UIManager.instance.ShowPanel("SkipCGPanel", 0);
        }
        else
        {
            LTUIInterface.instance.IsFirstEnterGame = false;
        }
        #endregion

        LTUIInterface.instance.mInf.playHumanHello(player1);

        PlayArrayAnim(PlayerArray1);

        // The flag is copied once here, so later changes to LTUIInterface.isCameraMove are not
        // seen. When it is false, posA is hidden.
        isCameraMove = LTUIInterface.instance.isCameraMove;
        if (!isCameraMove)
        {
            posA.SetActive(false);
        }
    }

    void OnEnable()
    {


    }

    public void Initialize()
    {
    }


    /// <summary>
    /// In camera-move mode nothing happens here, and role changes go through PlayPlayerChoice
    /// instead.
    /// </summary>
    public void UpdateBoatAndRoles(int roleIndex)
    {
        if (isCameraMove)
        {
        }
        else
        {
            CreateRoles(roleIndex);
        }
    }

    void CreateBoat(int roleId = 0)
    {
    }

    void CreateRoles(int roleIndex = 0)
    {
        // Indices of 100 or more are reduced by 100, so 103 and 3 select the same role. The item
        // ids follow from it: role 3 checks weapon item 103 and role item 303.
        if (roleIndex >= 100)
            roleIndex -= 100;

        this.roleIndex = roleIndex;

        int weaponId = roleIndex + 100;
        int roleId = roleIndex + 300;
        int weaponCount = ItemManager.instance.GetItem(weaponId).Count;
        int roleCount = ItemManager.instance.GetItem(roleId).Count;
        // Example: weapon count 2 with role count 0 gives false, so the model is shown without a
        // weapon. A weapon count of 0 gives true whatever the role count is.
        showModelWithWeapon = ((weaponCount == 0) || (roleCount > 0));

        if (player1 != null)
        {
            anima1 = player1.GetComponent<UIAnimatorControl>();
            anima1.ShowEffect();

            
            // The old model plays its selection toward a neighbour. Moving forward uses roleIndex
            // - 1, with 0 wrapping to 6, and moving back uses roleIndex + 1, with 6 wrapping to 0.
            // This assumes roles 0 to 6.
            if (isLeftClick == false)
            {
                if (roleIndex == 0)
                {
                    anima1.PlaySelect(6, !isLeftClick, false, showModelWithWeapon);
                }
                else
                {
                    anima1.PlaySelect(roleIndex - 1, !isLeftClick, false, showModelWithWeapon);
                }
            }
            else
            {
                if (roleIndex == 6)
                {
                    anima1.PlaySelect(0, !isLeftClick, false, showModelWithWeapon);
                }
                else
                {
                    anima1.PlaySelect(roleIndex + 1, !isLeftClick, false, showModelWithWeapon);

                }
            }
        }
        else
        {
            // With no model shown and the cutscene not yet played, the new model is made at once
            // and gets the cutscene select effect as a child, 2 units forward. The return skips
            // the delayed creation below.
            if(!LTUIInterface.instance.IsCgStartPlay)
            {
                PlayPlayer2Anima(); 

                anima1.PlayCGStartSelectRole();

                GameObject playerEffect = NGUITools.AddChild(player2, CGSelectRolePrefab);
                playerEffect.transform.localPosition = new Vector3(0, 0, 2f);
                return;
            }
            

        }


        // In the other cases the new model appears 0.4 s later, after the old model's PlaySelect
        // has begun.
        Invoke("PlayPlayer2Anima", 0.4f);
    }

    void PlayPlayer2Anima()
    {
        int lvl = RoleManager.instance.GetRoleLevel(roleIndex);

        player2 = RoleManager.instance.getRoleModel(roleIndex);

        // The coroutine runs up to its first yield at once, so it captures this player2 before it
        // is parented. After durTime it destroys the previous player1 and makes this model
        // player1.
        StartCoroutine("DestroyPlayer");

        // pos1 under Boat is the model's anchor. AddChildToParent resets the model's local
        // transform before its position is zeroed again.
        AddChildToParent(player2.transform, Boat.transform.FindChild("pos1"));
        player2.transform.localPosition = Vector3.zero;
        // A fresh UIAnimatorControl is added to each new model, and anima1 now points at it.
        anima1 = player2.AddComponent<UIAnimatorControl>();
        anima1.ShowEffect();

        anima1.PlaySelect(roleIndex, isLeftClick, true, showModelWithWeapon);

        if (showModelWithWeapon)
        {
            // DontRequireReceiver means models without a handler for these messages are skipped
            // silently.
            player2.SendMessage("EquipWeapon", SendMessageOptions.DontRequireReceiver);
            player2.SendMessage("ShowWeaponParticle", SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            player2.SendMessage("UnloadWeapon", SendMessageOptions.DontRequireReceiver);
            player2.SendMessage("HideWeaponParticle", SendMessageOptions.DontRequireReceiver);
        }
    }

    IEnumerator DestroyPlayer()
    {
        GameObject newModel = player2;

        yield return new WaitForSeconds(durTime);

        // The player1 != newModel check keeps the current model from being destroyed when no new
        // one replaced it. If two switches come within durTime, each coroutine compares against
        // whatever player1 is when its wait ends.
        if (player1 != null && newModel != null && player1 != newModel)
            Destroy(player1);
        if (newModel != null)
            player1 = newModel;
    }
    IEnumerator PlayerAnimation(GameObject player)
    {
        if (player)
        {
            player.GetComponent<Animation>().Play("Idle_01");

            // The coroutine waits out one play of Idle_01 before switching to a looping Idle_02.
            // The second null check covers the model being destroyed during the wait.
            yield return new WaitForSeconds(player.GetComponent<Animation>()["Idle_01"].length);

            if (player)
            {
                player.GetComponent<Animation>().CrossFade("Idle_02");
                player.GetComponent<Animation>().wrapMode = WrapMode.Loop;
            }
        }
    }

    void ZoomIn()
    {
        // Unlike PlayZoomIn, this also calls UIOpenPageId(1). Both do nothing until the opening
        // cutscene has played.
        if (LTUIInterface.instance.IsCgStartPlay)
        {
            if (player1 != null)
            {
                player1.SetActive(true);
            }
            RolesUI.Show();
            LTUIInterface.instance.UIOpenPageId(1);
        }
    }

    public void ShowRolesUIFromGame()
    {
        RolesUI.Show();
    }

    public void PlaySingleSelect()
    {
        int weaponId = roleIndex + 100;
        int roleId = roleIndex + 300;
        int weaponCount = ItemManager.instance.GetItem(weaponId).Count;
        int roleCount = ItemManager.instance.GetItem(roleId).Count;
        // The weapon flag is recomputed for the current roleIndex with the same rule as
        // CreateRoles. In the weapon case the weapon is unloaded and then equipped again on
        // player2.
        showModelWithWeapon = ((weaponCount == 0) || (roleCount > 0));

        anima1.PlaySelect(roleIndex, true, true, showModelWithWeapon);
        if (showModelWithWeapon)
        {
            player2.SendMessage("UnloadWeapon", SendMessageOptions.DontRequireReceiver);
            player2.SendMessage("HideWeaponParticle", SendMessageOptions.DontRequireReceiver);
            player2.SendMessage("EquipWeapon", SendMessageOptions.DontRequireReceiver);
            player2.SendMessage("ShowWeaponParticle", SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            player2.SendMessage("UnloadWeapon", SendMessageOptions.DontRequireReceiver);
            player2.SendMessage("HideWeaponParticle", SendMessageOptions.DontRequireReceiver);
        }
    }

    void BackZoomIn()
    {
        StartCoroutine(PlayBackZoomIn());
    }

    void PlayZoomIn()
    {
        if (LTUIInterface.instance.IsCgStartPlay)
        {
            if (player1 != null)
            {
                player1.SetActive(true);
            }
            RolesUI.Show();
        }
    }

    IEnumerator PlayBackZoomIn()
    {
        // Setting the clip time to its length, then calling Play, Sample and Stop, snaps the
        // camera to the final pose of cameraZoomIn without animating. RolesUI opens one frame
        // later.
        sceneCamera.GetComponent<Animation>()["cameraZoomIn"].time = sceneCamera.GetComponent<Animation>()["cameraZoomIn"].length;

        sceneCamera.GetComponent<Animation>().Play("cameraZoomIn");
        sceneCamera.GetComponent<Animation>().Sample();
        sceneCamera.GetComponent<Animation>().Stop();

        yield return null;

        RolesUI.Show();
    }

    void ZoomOut()
    {
        if (player1 != null)
        {
            player1.SetActive(false);
        }

        // The model is hidden first, and MainUI opens one frame later in PlayZoomOut.
        StartCoroutine("PlayZoomOut");
    }

    IEnumerator PlayZoomOut()
    {
        yield return null;

        MainUI.Show();
    }

    //子物体到父物体
    void AddChildToParent(Transform child, Transform parent)
    {
        // Local position, rotation and scale are reset so the child sits exactly on the anchor.
        // The UI layer is then handed to NGUITools.SetChildLayer.
        child.parent = parent;
        child.localPosition = Vector3.zero;
        child.localRotation = Quaternion.identity;
        child.localScale = Vector3.one;
        NGUITools.SetChildLayer(child, LayerMask.NameToLayer("UI"));
    }


    void LookRide()
    {
        StartCoroutine("PlayLookRide");
    }

    void LookXiaoxinFromRide()
    {
        StartCoroutine("PlayBackFromRide");
    }

    IEnumerator PlayLookRide()
    {
        sceneCamera.GetComponent<Animation>().Play("CameraToRide");

        yield return new WaitForSeconds(sceneCamera.GetComponent<Animation>()["CameraToRide"].length);
    }

    IEnumerator PlayBackFromRide()
    {
        sceneCamera.GetComponent<Animation>().Play("CameraBackFromRide");

        yield return new WaitForSeconds(sceneCamera.GetComponent<Animation>()["CameraBackFromRide"].length);
    }

    void LookPet()
    {
        isLookPet = true;
    }

    IEnumerator WaitAndStop()
    {
        // Records the start time for the lerp in Update, then clears all three look flags after 2
        // seconds, which matches the division by 2 in Update.
        beginTime = Time.time;
        yield return new WaitForSeconds(2);

        isLookXiaoxinFromeRide = isLookPet = isLookRide = false;
    }

    void Update()
    {
        if (isLookRide)
        {
            // (Time.time - beginTime) / 2 runs from 0 to 1 over two seconds, so at 1 s the camera
            // is halfway. Vector3.Lerp clamps values above 1.
            sceneCamera.transform.localPosition = Vector3.Lerp(cameraPosition, cameraLookRidePosition, (Time.time - beginTime) / 2);

            sceneCamera.transform.LookAt(ridePosition);
        }
        else if (isLookXiaoxinFromeRide)
        {
            sceneCamera.transform.localPosition = Vector3.Lerp(cameraLookRidePosition, cameraPosition, (Time.time - beginTime) / 2);

            sceneCamera.transform.LookAt(ridePosition);
        }
    }

    public GameObject petPositionObj;
    public Vector3 upPosition;
    public Vector3 downPosition;

    public void CreatePet(int id = 0)
    {
        Destroy(Pet);

        // The old pet is destroyed before the new model is fetched from PetModelManager.
        Pet = PetModelManager.SharedPetModelManager().GetPetModel(id, ModelType.Model_Pet);
        GameObject curPetPosition = transform.FindChild("Pet/PetPosition").gameObject;

        // ChangeDress waits 0.01 s, so setPetId and updatePetDress reach the model after this
        // method has parented and placed it.
        StartCoroutine("ChangeDress", id);

        AddChildToParent(Pet.transform, curPetPosition.transform);
        Pet.transform.localPosition = new Vector3(0, 0, 0);
        // A model named PetEgg is scaled to 0.002, and any other model is scaled to 1.
        if (Pet.name == "PetEgg")
        {
            Pet.transform.localScale = new Vector3(0.002f, 0.002f, 0.002f);
        }else
	    {
            Pet.transform.localScale = Vector3.one;
	    }
        Pet.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));

        PetModelCtrl ctrl = Pet.GetComponent<PetModelCtrl>();


        SkeletonAnimation skeletonAni = Pet.GetComponent<SkeletonAnimation>();

        // Pets with both PetModelCtrl and PetAnimsCtrl play their UI select animation. Otherwise a
        // SkeletonAnimation loops daiji on track 0, or daiji2 when id is 33.
        if (Pet.GetComponent<PetModelCtrl>() != null && Pet.GetComponent<PetAnimsCtrl>() != null)
        {
            Pet.GetComponent<PetAnimsCtrl>().PlayUISelect(id);
        }
        else if (skeletonAni != null)
        {
            if (id == 33)
            {
                skeletonAni.state.SetAnimation(0, "daiji2", true);
            }
            else
            {
                skeletonAni.state.SetAnimation(0, "daiji", true);
            }
        }
    }

    public void DeletePet()
    {
        if (Pet != null)
        {
            Destroy(Pet);
        }
    }


    IEnumerator ChangeDress(int id)
    {
        yield return new WaitForSeconds(0.01f);

        Pet.SendMessage("setPetId", id, SendMessageOptions.DontRequireReceiver);
        Pet.SendMessage("updatePetDress", SendMessageOptions.DontRequireReceiver);
    }

    public void LookOnPet()
    {
        // The pet anchor rises to upPosition while the camera tweens to petCameraPosition. The
        // rotation is applied at once, not tweened.
        MoveTo(petPositionObj, upPosition);

        MoveTo(sceneCamera, petCameraPosition.localPosition);

        sceneCamera.transform.localRotation = petCameraPosition.localRotation;

    }

    IEnumerator PlayLookPet()
    {
        sceneCamera.GetComponent<Animation>().Play("CamereToPet");

        yield return new WaitForSeconds(sceneCamera.GetComponent<Animation>()["CamereToPet"].length);
    }

    public void LookXiaoxinFromPet()
    {
        MoveTo(petPositionObj, downPosition);

        // Besides tweening petPositionObj down, this snaps Pet/PetPosition to a fixed local
        // position. The camera target comes from the same slot mapping as GetRoleCameraRotation.
        transform.FindChild("Pet/PetPosition").localPosition = new Vector3(-8.346f, 3.999f, 5.475f);

        MoveTo(sceneCamera, GetRoleCameraPosition());

        sceneCamera.transform.localRotation = GetRoleCameraRotation();

    }

    IEnumerator PlayLookXiaoxinFromPet()
    {
        sceneCamera.GetComponent<Animation>().Play("CameBackFromPet");

        yield return new WaitForSeconds(sceneCamera.GetComponent<Animation>()["CameBackFromPet"].length);
    }
    public Vector3 levelPosition;
    public Transform levelRot;

    public Transform petCameraPosition;
    public Vector3 backPosition;
    public Vector3 rolePositon;

    public void LookLevelScene()
    {
        MoveTo(sceneCamera, levelPosition);

        sceneCamera.transform.localRotation = levelRot.localRotation;
    }
    public void BackFromLevelScene()
    {
        // Only the rotation is restored here. The position stays where LookLevelScene tweened it
        // unless another call moves it.
        sceneCamera.transform.localRotation = GetRoleCameraRotation();
    }
    public void LookRoleScene()
    {
        MoveTo(sceneCamera, rolePositon);
    }

    public void MoveTo(GameObject go, Vector3 to, float delyTime = 0.5f)
    {
        // petTween remembers only the latest tween. CancelInvoke is called on the previous one
        // before TweenPosition.Begin starts the next, with a 0.5 s default and linear easing.
        if (petTween != null)
        {
            petTween.CancelInvoke();
        }
        petTween = TweenPosition.Begin(go, delyTime, to); 
        petTween.method = UITweener.Method.Linear;
    }

    void RotateTo(GameObject go, Quaternion rot, float delyTime = 0.5f)
    {
        if (rotTween != null)
        {
            rotTween.CancelInvoke();
        }
        rotTween = TweenRotation.Begin(go, delyTime, rot);
        rotTween.method = UITweener.Method.Linear;
    }

    public TweenPosition petTween;
    public TweenRotation rotTween;

    public void PlayPlayerChoice(int nowIndex, bool isNext)
    {
        // Does nothing unless isCameraMove is set. Going forward, index 4 switches to PlayerArray2
        // with clip 3, index 0 switches back to PlayerArray1 with clip 4, and other indices use
        // nowIndex - 1, so 2 gives animations[1]. Going back, the clip index equals nowIndex, and
        // PlayerChoice plays that clip reversed.
        if (!isCameraMove)
            return;

        roleIndex = nowIndex;
        speed = isNext ? 1 : -1;

        _isNext = isNext;

        if (isNext)
        {
            if (nowIndex == 4)
            {
                SetArrayActive(PlayerArray1, false);
                SetArrayActive(PlayerArray2, true);
                AnimaIndex = 3;
            }
            else if (nowIndex == 0)
            {
                SetArrayActive(PlayerArray2, false);
                SetArrayActive(PlayerArray1, true);
                AnimaIndex = 4;
            }
            else
            {
                AnimaIndex = nowIndex - 1;
            }
        }

        if (!isNext)
        {
            if (nowIndex == 3)
            {
                SetArrayActive(PlayerArray2, false);
                SetArrayActive(PlayerArray1, true);
            }
            else if (nowIndex == 4)
            {
                SetArrayActive(PlayerArray1, false);
                SetArrayActive(PlayerArray2, true);
            }
            AnimaIndex = nowIndex;
        }

        // Example: with four models in PlayerArray1, index 5 maps to PlayerArray2[1].
        if (roleIndex < PlayerArray1.Length)
        {
            PlayChoiceAnim(PlayerArray1[roleIndex]);
        }
        else
        {
            PlayChoiceAnim(PlayerArray2[roleIndex - PlayerArray1.Length]);
        }

        StartCoroutine("PlayerChoice", animations[AnimaIndex % 5]);
    }

    int speed;

    int AnimaIndex;

    bool _isNext;

    IEnumerator PlayerChoice(string animName)
    {
        // For backward playback the speed is -1 and normalizedTime starts at 1, so the clip runs
        // from its end to its start.
        sceneCamera.GetComponent<Animation>()[animName].speed = _isNext ? 1 : -1;
        if (!_isNext)
        {
            sceneCamera.GetComponent<Animation>()[animName].normalizedTime = 1;
        }
        sceneCamera.GetComponent<Animation>().Play(animName);

        yield return new WaitForSeconds(sceneCamera.GetComponent<Animation>()[animName].length);

    }

    /// <summary>
    /// Resets the scene to the first row of models, with the second row hidden.
    /// </summary>
    public void SetArrayActive()
    {
        foreach (GameObject player in PlayerArray1)
        {
            player.SetActive(true);
        }
        foreach (GameObject player in PlayerArray2)
        {
            player.SetActive(false);
        }
    }

    private void SetArrayActive(GameObject[] arry, bool isActive)
    {
        foreach (GameObject player in arry)
        {
            player.SetActive(isActive);
        }
    }


    private void PlayArrayAnim(GameObject[] arry)
    {
        for (int i = 0; i < arry.Length; i++)
        {
            // Each model gets its 1-based position, the same numbering PlayChoiceAnim uses with
            // roleIndex + 1.
            arry[i].SendMessage("playSelectRoleAni", i + 1, SendMessageOptions.DontRequireReceiver);
            arry[i].SendMessage("hideWaterParticle", SendMessageOptions.DontRequireReceiver);
        }
    }

    Vector3 GetRoleCameraPosition()
    {
        // The selected role id minus 100 gives the slot modulo 4 in camera-move mode, and slot 0
        // otherwise. For example, id 106 gives 6 % 4 = 2. Ids below 100 give a negative remainder
        // in C#, which is not a valid index.
        int roleId = LTUIInterface.instance.GetSelectedRoleId() - 100;

        int pos;
        if (isCameraMove)
        {
            pos = roleId % 4;
        }
        else
        {
            pos = 0;
        }
        return playerCameraPosition[pos].localPosition;
    }

    Quaternion GetRoleCameraRotation()
    {
        // This uses the same slot mapping as GetRoleCameraPosition, so the position and rotation
        // come from the same transform.
        int roleId = LTUIInterface.instance.GetSelectedRoleId() - 100;

        int pos;
        if (isCameraMove)
        {
            pos = roleId % 4;
        }
        else
        {
            pos = 0;
        }
        return playerCameraPosition[pos].localRotation;

    }

    public void PlayChoiceAnim(GameObject player)
    {
        player.SendMessage("playSelectRoleAni", roleIndex + 1, SendMessageOptions.DontRequireReceiver);
        player.SendMessage("hideWaterParticle", SendMessageOptions.DontRequireReceiver);
    }

    public void GoNowPlayer(int id)
    {
        // Jumps the camera to the position and angles at index id with no tween.
        sceneCamera.transform.localPosition = lookPositions[id];
        sceneCamera.transform.localEulerAngles = lookRotations[id];
    }

    public void SetMovePre()
    {
        isLeftClick = true;
    }

    public void SetMoveNext()
    {
        isLeftClick = false;
    }


    public bool IsHaveModel()
    {
        // Becomes true only after DestroyPlayer has promoted a newly created model.
        return player1 != null;
    }
}
