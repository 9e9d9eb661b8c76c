/// <summary>
/// Callback type receiving a single boolean result and returning nothing.
/// </summary>
public delegate void CallBack_Void_B(bool result);
