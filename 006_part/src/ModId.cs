// The module a purchase is logged for.
public enum ModId
{
    RolePro = 1,
}
