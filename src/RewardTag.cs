/// <summary>
/// Two reward kinds, diamond and good, like the reward boxes' coins.
/// </summary>
public enum RewardTag
{
    dia,
    good,
}
