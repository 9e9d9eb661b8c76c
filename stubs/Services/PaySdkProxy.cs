// Stand-in for the pay SDK's PaySdkProxy: its PayPos/PayReason name pay positions and reasons of the game's own PayPos/PayReason enums.
public class PaySdkProxy
{
    public static class PayPos
    {
        public const global::PayPos WINGETPANEL = global::PayPos.WINGETPANEL;
        public const global::PayPos ChallengeTime = global::PayPos.ChallengeTime;
    }

    public static class PayReason
    {
        public const global::PayReason FREQTIMES = global::PayReason.FREQTIMES;
    }
}
