/*
 * Moves a boss skill particle forward and destroys it after lifeTime. For the first parStayTime
 * seconds it moves at staySpeed, after that at speed. Each decorative particle gets a random yaw
 * when the object is enabled, and is shown and moved forward from its own exitTime on.
 */
using UnityEngine;

public class PetBossSkillPar : MonoBehaviour
{
    public float speed = 5f;
    public float lifeTime = 1f;
    public Transform parTr;
    public float staySpeed = 60f;
    public float parStayTime = 0.1f;
    public PetSkillParConfig[] decoratePar;

    private float timer = 0f;
    private void OnEnable()
    {
        timer = 0f;
        if (decoratePar != null)
        {
            for (int i = 0; i < decoratePar.Length; i++)
            {
                PetSkillParConfig conf = decoratePar[i];
                // Random.Range(−1, 2) gives −1, 0 or 1, so the added yaw is −xDir, 0 or xDir. With
                // an offset of 4, that is 4 degrees either way or no change.
                bool direction = Random.Range(0, 2) == 0;
                float xOffset = Random.Range(conf.xOffsetL, conf.xOffsetR);
                float xDir = direction ? xOffset : xOffset * (-1f);
                conf.decoratePar.localRotation = Quaternion.Euler(conf.decoratePar.localRotation.eulerAngles + Vector3.up * ((float)Random.Range(-1,2)) * xDir);
            }
        }
    }
    void Update()
    {
        //若游戏暂停返回
        if (Master.GameState != GameState.Running)
        {
            return;
        }
        //若游戏中
        float tmpSpeed = speed;
        // With the defaults, the particle moves about 6 units during the first 0.1 seconds (at 60
        // units per second) and then slows to 5 units per second.
        if (timer <= parStayTime)
        {
            tmpSpeed = staySpeed;
        }
        timer += Time.deltaTime;
        parTr.transform.position  += parTr.transform.forward * Time.deltaTime * tmpSpeed;
        if (decoratePar != null)
        {

            for (int i = 0; i < decoratePar.Length; i++)
            {
                PetSkillParConfig conf = decoratePar[i];
                if (conf == null)
                    continue;
                // A decoration whose exitTime is not below lifeTime never appears. The defaults of
                // 1.5 and 1 are such a case.
                if (timer >= conf.exitTime)
                {
                    conf.decoratePar.gameObject.SetActive(true);
                    conf.decoratePar.position += conf.decoratePar.forward * Time.deltaTime * conf.speed;
                }
            }
        }

        if (timer >= lifeTime)
        {
            // Destroying the root also removes every decoration.
            Destroy(gameObject);
        }
    }
}

/// <summary>
/// 装饰粒子控制器
/// </summary>
[System.Serializable]
public class PetSkillParConfig
{
    //装饰粒子组件
    public Transform decoratePar;
    //移动速度
    public float speed = 5f;
    //出现时间
    public float exitTime = 1.5f;
    //左右偏移
    public float xOffsetL = 3f;
    /// <summary>
    /// The float range [xOffsetL, xOffsetR] is used as a yaw angle in degrees.
    /// </summary>
    public float xOffsetR = 5f;
}
