/*
 * Holds one value of any of several Unity kinds in a single object editable in the Inspector. Type
 * decides which field Value returns, and the other fields are ignored.
 */
using UnityEngine;
using System;

namespace Assets.Scripts.Localizer
{
    [Serializable]
    public class SerializableValue
    {
        public bool BooleanValue;
        public Color ColorValue;
        public AnimationCurve CurveValue;
        public Enum EnumValue;
        public float FloatValue;
        public int IntValue;
        public UnityEngine.Object ObjectValue;
        public string StringValue;
        /// <summary>
        /// Selects the one field that Value reads; changing it does not clear the other fields.
        /// </summary>
        public SerializeType Type;
        public Vector2 Vector2Value;
        public Vector3 Vector3Vaulue;
        public Vector4 Vector4Value;

        /// <summary>
        /// Returns the field that matches Type as an object, so values such as float or Vector3
        /// come back boxed. A Type value with no case returns null.
        /// </summary>
        public object Value()
        {
            switch (Type)
            {
                case SerializeType.Boolean:
                    return BooleanValue;

                case SerializeType.Color:
                    return ColorValue;

                case SerializeType.Curve:
                    return CurveValue;

                case SerializeType.Enum:
                    return EnumValue;

                case SerializeType.Float:
                    return FloatValue;

                case SerializeType.Int:
                    return IntValue;

                case SerializeType.Object:
                    return ObjectValue;

                case SerializeType.String:
                    return StringValue;

                case SerializeType.Vector2:
                    return Vector2Value;

                case SerializeType.Vector3:
                    return Vector3Vaulue;

                case SerializeType.Vector4:
                    return Vector4Value;
                default:
                    return null;
            }
        }
    }
}
