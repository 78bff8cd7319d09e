namespace Assets.Scripts.Localizer
{
    /// <summary>
    /// Which title a SettingsLocalizer writes into its label.
    /// </summary>
    public enum Category
    {
        Numbers,
        Balloons,
        Size
    }
}
