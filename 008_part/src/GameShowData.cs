using System;

// A promoted game as the promotion list gives it (PromotionManager.LoadDataCallback).
public class GameShowData
{
    public int id;
    public string title;
    public string description;
    public string downloadUrl;
    public string icon;
    public string img;
    public string banner;
    public Action<int> clickEvt;
}
