/// <summary>
/// Kinds of stored files; PathConfig turns the lowercased name into a folder under persistent data.
/// </summary>
public enum ConfigType
{
    CONFIG = 0,
    IMG = 1,
    PARTICLE = 2,
    ASSETBUNDLE = 3,
    LOG = 4,
}
