/*
 * On Start, sets the sprite name of Text to the running Application's ChildlockLanguage, so each
 * value must name an existing sprite.
 */
using UnityEngine;


namespace Assets.Scripts.Localizer
{
    public class ChildlockLocalizer : MonoBehaviour
    {
        public UISprite Text;

        void Start()
        {
            string language = ((Application)Assets.FenvilorLib.Unity3D.Application.ApplicationBase.Current).ChildlockLanguage;
            Text.spriteName = language;
        }
    }
}
