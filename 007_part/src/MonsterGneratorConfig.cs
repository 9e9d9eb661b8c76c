/*
 * Groups the generators that make up one wave together with the wait before it starts. Update
 * ticks each non-null generator that has not finished. GetTotalNum sums their maxNum values as the
 * wave's monster count.
 */
using UnityEngine;

[System.Serializable]
public class MonsterGneratorConfig
{
    public MonsterGenerator[] generators;

    public float interval = 3.0f;

    public void Update(int looptimes = 0)
    {
        for (int i = 0; i < generators.Length;i++ )
        {
            if (generators[i] != null)
            {
                if (!generators[i].IsFinish)
                {
                    generators[i].Update(looptimes);
                }
            }
        }
    }

    public int GetTotalNum()
    {
        int total = 0;
        for (int i = 0; i < generators.Length; i++)
        {
            if(generators[i] != null)
            {
                total += generators[i].maxNum;
            }
        }
        return total;
    }
}
