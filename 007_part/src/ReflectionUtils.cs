/// <summary>
/// Declares a class with no members, so its instances hold no state.
/// </summary>
public class ReflectionUtils {
	



}
