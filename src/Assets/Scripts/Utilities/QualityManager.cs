/// <summary>
/// The device's quality level, from what GlobalDefine knows of the phone: a weak model is Low,
/// a small screen or a model without trees is Medium, any other is High.
/// </summary>
public static class QualityManager
{
    public enum Quality
    {
        Low, Medium, High, Excellent
    }

    public static Quality CurrentQuality
    {
        get
        {
            if (!GlobalDefine.IsGoodPhone())
            {
                return Quality.Low;
            }
            if (GlobalDefine.IsSmallPhone() || GlobalDefine.IsDeleTree())
            {
                return Quality.Medium;
            }
            return Quality.High;
        }
    }
}
