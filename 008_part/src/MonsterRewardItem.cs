/*
 * Animates one dropped reward toward a screen target and credits it afterwards. For vouchers and
 * diamonds, StartAni spins the item, flies it to tragetFee and uses a sprite chosen by count. For
 * coins, it spawns DropCoinItem copies and plays tp with its existing target. Any other item flies
 * unrotated to targetOtner. OnAniOver adds count to the matching store and to the
 * MonsterModelManager totals, then hides the object and sets isHide.
 */
using UnityEngine;

public class MonsterRewardItem : MonoBehaviour
{
    public int itemid;
    public TweenPosition tp;
    public Vector3 targetCoin;
    public Vector3 tragetFee;
    public Vector3 targetOtner;
    public UISprite iconSprite;
    public TweenRotation tr;
    public TweenScale ts;
    public GameObject DropCoinPrefab;
    public int count = 1;
    public bool isHide = false;
    public float XoffSet = 20;
    public float YoffSet = 20;

    public void StartAni()
    {
        if (itemid == (int)ItemID.美元券 || itemid == (int)ItemID.钻石)
        {
            // Starting from the current position lets the same object be replayed from wherever it
            // was placed.
            tp.SetStartToCurrentValue();
            tp.delay = 0;
            tp.to = tragetFee;
            tp.duration = 1.0f;

            tr.to = new Vector3(0, 0, 359);

            tr.ResetToBeginning();
            tr.PlayForward();

            string iconName = (itemid == (int)ItemID.美元券) ? "yuan" : "zuan";
            // The sprite name is the count followed by a suffix; for example, a voucher with count
            // 5 uses "5yuan", so a sprite must exist for each count that drops.
            iconSprite.spriteName = count + iconName;
            iconSprite.MakePixelPerfect();

            tp.ResetToBeginning();
            tp.PlayForward();
        }
        else if (itemid == (int)ItemID.金币)
        {
            // The coin branch leaves tp.to and tp.duration unchanged, so the tween uses its
            // existing settings while the spawned coins carry the visual.
            iconSprite.spriteName = "";
            createCoin(count);
            tp.delay = 0;
            tp.ResetToBeginning();
            tp.PlayForward();
        }
        else
        {
            iconSprite.spriteName = ItemManager.instance.GetItem(itemid).spriteName;
            iconSprite.MakePixelPerfect();

            tp.SetStartToCurrentValue();
            tp.delay = 0;
            // Rotation is disabled and reset so plain items fly without the spin used for vouchers
            // and diamonds.
            tr.enabled = false;
            transform.localRotation = Quaternion.identity;
            tp.duration = 1.0f;
            tp.to = targetOtner;
            tp.ResetToBeginning();
            tp.PlayForward();
        }
    }

    /// <summary>
    /// Coins are credited through GameDataManager rather than ItemManager. Vouchers and diamonds go
    /// to ItemManager and also to their own monster totals, and other items go to ItemManager and
    /// AddMonsterReward.
    /// </summary>
    public void OnAniOver()
    {
        if (itemid == (int)ItemID.金币)
        {
            GameDataManager.addVal(G_DataType.金币, count);
            MonsterModelManager.instance.monsterCoinCount += count;
        }
        else 
        {
            ItemManager.instance.AddItem(itemid, count);
            if (itemid == (int)ItemID.美元券)
            {
                MonsterModelManager.instance.monsterFeeCount += count;
            }
            else if (itemid == (int)ItemID.钻石)
            {
                MonsterModelManager.instance.monsterDiamondCount += count;
            }
            else
            {
                MonsterModelManager.instance.AddMonsterReward(itemid, count);
            }
        }
        gameObject.SetActive(false);

        isHide = true;
    }

    /// <summary>
    /// The number of spawned coins grows with value: under 50 gives one, 50 to 199 gives three, and
    /// 200 or more gives five, so 120 gives three. The first coin sits exactly on this item and the
    /// rest are jittered by up to XoffSet and YoffSet.
    /// </summary>
    void createCoin(int count)
    {
        int index = 0;
        if (count < 50)
            index = 1;
        else if (count < 200)
            index = 3;
        else
            index = 5;

        for (int i = 0; i < index; i++)
        {
            GameObject go = Instantiate(DropCoinPrefab) as GameObject;
            // Sharing this item's parent puts the copy's localPosition in the same space as
            // transform.localPosition.
            go.transform.parent = transform.parent;
            Vector3 pos = transform.localPosition;
            if (i == 0)
            {
                go.transform.localPosition = pos;
            }
            else
            {
                float x_offest = UnityEngine.Random.Range(-XoffSet, XoffSet);
                float y_offest = UnityEngine.Random.Range(-YoffSet, YoffSet);
                go.transform.localPosition = pos + new Vector3(x_offest, y_offest, 0);
            }
            go.transform.localRotation = Quaternion.identity;
            go.transform.localScale = Vector3.one;

            DropCoinItem dcItem = go.GetComponent<DropCoinItem>();
            dcItem.SetCoinTargetPos(targetCoin);
            dcItem.PlayCoinAni();
        }
    }
}
