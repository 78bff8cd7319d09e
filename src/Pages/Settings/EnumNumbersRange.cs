namespace Assets.Scripts.Pages.Settings
{
    /// <summary>
    /// Range of numbers the numbers page steps through.
    /// </summary>
    public enum EnumNumbersRange
    {
        From1To10,
        From11To20,
        From1To20
    }
}
