/// <summary>
/// Callback type receiving a boolean result plus two integer parameters.
/// </summary>
public delegate void CallBack_Void_BII(bool result, int param1, int param2);
