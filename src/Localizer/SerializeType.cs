namespace Assets.Scripts.Localizer
{
    /// <summary>
    /// Which field of a SerializableValue holds its value.
    /// </summary>
    public enum SerializeType
    {
        Boolean,
        Color,
        Curve,
        Enum,
        Float,
        Int,
        Object,
        String,
        Vector2,
        Vector3,
        Vector4
    }
}
