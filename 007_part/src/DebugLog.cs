/*
 * Debug overlay drawn each GUI pass. It shows the current ground's obstacle name and speed in a
 * 32-point label at the top left, and the run distance below it.
 */
using UnityEngine;

public class DebugLog : MonoBehaviour
{



    void OnGUI()
    {
        if (GroundManager.Instance.curGround != null)
        {
            Obstacles obs = GroundManager.Instance.curGround.GetComponent<Obstacles>();
            if (obs != null)
            {
                GUI.skin.label.fontSize = 32;
                string cName = obs.GetObstacleName();
                cName += "_" + GroundManager.Instance.curGround.Speed;
                GUI.Label(new Rect(0f, 0, 800f, 100f), cName);
            }
        }
        GUI.Label(new Rect(0f, 50, 900f, 100f), DynamicData.RunDistance.ToString());
    }
}
