namespace Assets.Scripts.Pages.Settings
{
    /// <summary>
    /// Range of the balloon numbers; the value is the range's upper bound.
    /// </summary>
    public enum EnumCompareRange
    {
        From1To10 = 10,
        From1To20 = 20,
        From1To50 = 50,
        From1To99 = 99
    }
}
