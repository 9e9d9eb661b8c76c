/// <summary>
/// 一条推送，由PushItem.GetPushMessage生成
/// </summary>
public class PushMessage
{
    public PushBuyType pushType;
    public string positionDes;
    /// <summary>
    /// Either an item id or a degree, depending on pushType.
    /// </summary>
    public int itemIdOrDegree;
    public string cardDes;
    public int priceId;
}
