namespace Assets.Scripts.Pages.Settings
{
    /// <summary>
    /// Memory board size, columns X rows.
    /// </summary>
    public enum EnumFindMatchSize
    {
        Size3X2,
        Size4X2,
        Size4X3,
        Size4X4,
        Size5X4
    }
}
