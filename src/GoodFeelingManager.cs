/// <summary>
/// Holds a single good-feeling value that can grow without an upper limit through AddValue, is
/// floored at 0 by LessenValue, and is stored unchecked by SetValue and Init, so a negative value
/// is only possible when set directly.
/// </summary>
public class  GoodFeelingManager: BasisValue {
    private int goodFeelingValue;
    public GoodFeelingManager()
    {

    }
    public void Init(int value)
    {
        SetValue(value);
    }
    /// <summary>
    /// 增加数值
    /// </summary>
    public int AddValue(int value)
    {
        goodFeelingValue += value;
        return goodFeelingValue;
    }
    /// <summary>
    /// 判断数值
    /// </summary>
    public int GetValue()
    {
        return goodFeelingValue;
    }
    /// <summary>
    /// 减少数值
    /// </summary>
    public int LessenValue(int value)
    {
        goodFeelingValue -= value;
        if (goodFeelingValue <= 0)
        {
            goodFeelingValue = 0;
        }
        return goodFeelingValue;
    }
    /// <summary>
    /// 设置数值
    /// </summary>
    public int SetValue(int value)
    {
        goodFeelingValue = value;
        return goodFeelingValue;
    }
}
