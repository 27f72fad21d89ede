/// <summary>
/// Collection scopes, numbered global 0 and friends 1.
/// </summary>
public enum GPCollectionType
{
    GLOBAL = 0,
	FRIENDS = 1
}
