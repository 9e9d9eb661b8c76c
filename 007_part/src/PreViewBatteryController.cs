/*
 * Runs the weapon preview: PreViewWeapon restarts the emitter's preview at a level and places a
 * hero model under playerPos. Update turns the emitter toward the pointer once the preview delay
 * is nearly over, using the emitter's screen position, captured in Start, as the pivot.
 */
using UnityEngine;

public class PreViewBatteryController : MonoBehaviour
{

    /// <summary>
    /// Set in Awake, so the last instance to wake is the one other code reaches.
    /// </summary>
    public static PreViewBatteryController instance;

    public BulletEmitter bulletEmitter;

    public GameObject model;    //英雄模型

    public Transform playerPos; //英雄的位置
   
    public Camera cam;


    private Vector3 crossPosition;
    private Vector3 shipPosInScreen;
    private Quaternion rotation;
    Vector3 tempQ;
    private void Awake()
    {
        instance = this;
    }
    private void Start()
    {
        // Screen position of the emitter, taken once with depth zeroed so it can be subtracted
        // from mouse positions.
        shipPosInScreen = cam.WorldToScreenPoint(bulletEmitter.gameObject.transform.position);
        shipPosInScreen.z = 0;
    }
    /// <summary>
    /// 点击预览按钮时，该方法被调用
    /// </summary>
    /// <param name="level">level为灵弹等级</param>
    public void PreViewWeapon(int level,int roleId)
    {
        Debug.Log("显示" + level +"级炮台");

        bulletEmitter.PreViewWeapon(level);

        CreateHeroModel(roleId);
    }

    void CreateHeroModel(int roleId)
    {
        // The role model is parented under playerPos, reset to its local origin with unit scale,
        // and given a UIAnimatorControl whose animator receives the AttackOnDriver trigger.
        GameObject go = RoleManager.instance.getRoleModel(roleId);

        go.transform.parent = playerPos;
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
        go.transform.localRotation = Quaternion.identity;
        go.AddComponent<UIAnimatorControl>().animator.SetTrigger("AttackOnDriver");
    }
    //旋转炮台朝向鼠标点击的方位
    private void Update()
    {
        
        // Aiming is allowed once the emitter's preview countdown is within 0.01 seconds of zero.
        if(Input.GetMouseButton(0)&& bulletEmitter.preTime<=0.01f)
        {
            crossPosition = Input.mousePosition;
                
                
            // Only clicks above the emitter rotate it. Atan2(x, y) gives the angle from screen up,
            // positive to the right: an offset of (100, 100) turns it 45 degrees, and straight up
            // gives 0.
            if((crossPosition.y > shipPosInScreen.y))
            {
                tempQ = (crossPosition - shipPosInScreen);
                bulletEmitter.gameObject.transform.localEulerAngles = new Vector3(0, Mathf.Atan2(tempQ.x, tempQ.y) * Mathf.Rad2Deg, 0);
               
            }
        }


      

      
    }
}
