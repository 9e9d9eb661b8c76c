/*
 * Switches a transform between iPad and normal scale and position based on screen aspect ratio.
 * Is_OnEnable chooses whether this runs on every enable or once in Start. Is_Horizontal picks
 * width over height or height over width as the ratio, and Is_SetPos decides whether the position
 * is changed too.
 */
using UnityEngine;

public class IosImageSizeSet : MonoBehaviour
{
    public Transform rectImage;
    public Vector3 m_IPadScale;
    public Vector3 m_IPadPos;
    public Vector3 m_NormalScale;
    public Vector3 m_NormalPos;
    public bool Is_SetPos = true;
    public bool Is_OnEnable = true;
    public bool Is_Horizontal = false;
    void Start ()
    {
        if(!Is_OnEnable)
        {
            if(Is_Horizontal)
            {
                SetSizeHorizontal();
            }
            else
            {
                SetSizeVertical();
            }
        }
    }

    void OnEnable()
    {
        if(Is_OnEnable)
        {
            if (Is_Horizontal)
            {
                SetSizeHorizontal();
            }
            else
            {
                SetSizeVertical();
            }
        }
    }
    
    void SetSizeHorizontal()
    {
        float _height = (float)Screen.width / (float)Screen.height;
        // Example: 2048x1536 gives 1.333 and uses the iPad values, while 1920x1080 gives 1.778 and
        // falls to the normal values.
        if (_height >= 1.3f && _height < 1.7f) // ipad 4:3
        {
            rectImage.transform.localScale = m_IPadScale;
            if(Is_SetPos)
            {
                rectImage.transform.localPosition = m_IPadPos;
            }
        }
        else
        {
            rectImage.transform.localScale = m_NormalScale;
            if(Is_SetPos)
            {
                rectImage.transform.localPosition = m_NormalPos;
            }
        }
    }

    void SetSizeVertical()
    {
        // Portrait uses height over width, so 1536x2048 gives 1.333 (iPad values) and 1080x1920
        // gives 1.778 (normal values).
        float _height = (float)Screen.height / (float)Screen.width;
        if (_height >= 1.3f && _height < 1.7f) // ipad 4:3
        {
            rectImage.transform.localScale = m_IPadScale;
            if(Is_SetPos)
            {
                rectImage.transform.localPosition = m_IPadPos;
            }
        }
        else
        {
            rectImage.transform.localScale = m_NormalScale;
            if(Is_SetPos)
            {
                rectImage.transform.localPosition = m_NormalPos;
            }
        }
    }
}
