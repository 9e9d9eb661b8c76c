/// <summary>
/// Callback type receiving one string argument and returning nothing.
/// </summary>
public delegate void CallBack_Void_S(string param);
