namespace Assets.Scripts.Pages.Settings
{
    /// <summary>
    /// Range of the operands in the advanced exercises.
    /// </summary>
    public enum EnumAdvancedExerciseRange
    {
        From0To5,
        From0To10,
        From0To15,
        From0To20,
        From0To50,
        From0To100
    }
}
