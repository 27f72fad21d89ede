/// <summary>
/// Collection scopes with friends 0 and global 1, the reverse of GPCollectionType.
/// </summary>
public enum GCCollectionType
{
    FRIENDS = 0, GLOBAL = 1
}
