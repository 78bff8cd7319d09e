namespace Assets.Scripts.Pages.Settings
{
    /// <summary>
    /// Range of each addend in the addition game.
    /// </summary>
    public enum EnumAdditionRange
    {
        From0To5,
        From0To10
    }
}
