namespace Assets.Scripts.Pages.Settings
{
    /// <summary>
    /// Number of balloons in a round; the value is the count.
    /// </summary>
    public enum EnumCountBalloons
    {
        Balloons2 = 2,
        Balloons3 = 3,
        Balloons4 = 4
    }
}
