// One push offer, made by PushItem.GetPushMessage.
public class PushMessage
{
    public PushBuyType pushType;
    public string positionDes;
    public int itemIdOrDegree;
    public string cardDes;
    public int priceId;
}
