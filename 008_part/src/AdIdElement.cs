// The ad positions the game reports to the ad SDK.
public enum AdIdElement
{
    进入选人界面 = 1,
}
