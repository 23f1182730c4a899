/// <summary>
/// Kind of reward a rewarded ad grants. AdManager keeps a field of this type but no code reads it.
/// </summary>
public enum REWARD_TYPE
{
}
