/*
 * Serializable attack entry whose prefabIndex holds a comma-separated list of obstacle ids, which
 * GetObstacleIds converts to integers.
 */
using UnityEngine;

[System.Serializable]
public class PetObstacleConfig {
    public int configID;
    public BossAttackType attackType;
    public string prefabIndex;

    public int[] GetObstacleIds()
    {
        // "3,7,12" gives [3, 7, 12]; an empty or non-numeric entry, such as one after a trailing
        // comma, makes int.Parse throw a FormatException.
        string[] ids = prefabIndex.Split(',');
        int[] ints = new int[ids.Length];
        for (int i = 0; i < ids.Length; i++)
        {
            ints[i] = int.Parse(ids[i]);
        }

        return ints;
    }
}
