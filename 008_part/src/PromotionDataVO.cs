/*
 * Holds one promotion: server fields, textures downloaded from its URLs, and a click action that
 * takes the slot position. isDone becomes true once all three downloads have been tried.
 */
using UnityEngine;
using System;

public class PromotionDataVO
{
    public int id;
    public string title;
    public string description;
    public string download_link;
    public string icon;
    public string img;
    public string banner;
    public Texture2D iconTexture;
    public Texture2D imgTexture;
    public Texture2D bannerTexture;
    public bool isDone;

    public Action<int> clickEvent;

    public PromotionDataVO()
    {
        isDone = false;
    }

    public override string ToString()
    {
        return "link:" + download_link + " id:" + id;
    }
}
