namespace Assets.Scripts.Pages.Settings
{
    /// <summary>
    /// Range of the flower count in the counting game.
    /// </summary>
    public enum EnumCountingRange
    {
        From1To5,
        From5To10,
        From1To10
    }
}
