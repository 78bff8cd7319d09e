namespace Assets.Scripts.Pages.Settings
{
    /// <summary>
    /// Range of the numbers in a subtraction.
    /// </summary>
    public enum EnumSubtractionRange
    {
        From0To5,
        From0To10
    }
}
