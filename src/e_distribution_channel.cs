/// <summary>
/// Distribution channels, parsed by name from the settings table's m_distribution_channel cell.
/// </summary>
public enum e_distribution_channel
{
    channel_default = 0,
    channel_android_overseas,
    channel_android_universal,
}
