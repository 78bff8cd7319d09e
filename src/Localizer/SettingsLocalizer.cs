/*
 * Localizes one settings label. Init records the label and its category, finds the AppLocalizer in
 * the scene and chooses a language. For Chinese, Thai, Korean and Japanese it also sets a matching
 * bitmap font, then writes the category's text. Three dictionaries hold the Numbers, Balloons and
 * Size words for the same nine languages, and any other language falls back to English.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Localizer
{
    public class SettingsLocalizer : MonoBehaviour
    {
        public UIFont ChineseFont;
        public UIFont KoreanFont;
        public UIFont JapaneseFont;

        private AppLocalizer _localizer;
        private SystemLanguage _systemLanguage;
        private UILabel _label;
        private Category _category;
        /// <summary>
        /// All three dictionaries must keep the same keys, because LocalizeText checks only this
        /// one before indexing the other two.
        /// </summary>
        private readonly Dictionary<SystemLanguage, string> _numbersLocalization = new Dictionary<SystemLanguage, string>
        {
            {SystemLanguage.Russian, "Числа"},
            {SystemLanguage.French, "Nombres"},
            {SystemLanguage.Italian, "Numeri"},
            {SystemLanguage.German, "Nummern"},
            {SystemLanguage.Spanish, "Números"},
            {SystemLanguage.Korean, "민수기"},
            {SystemLanguage.Chinese, "号码"},
            {SystemLanguage.Japanese, "数字"},
            {SystemLanguage.English, "Numbers"},
        };

        private readonly Dictionary<SystemLanguage, string> _balloonsLocalization = new Dictionary<SystemLanguage, string>
        {
            {SystemLanguage.Russian, "Воздушные шарики"},
            {SystemLanguage.French, "Ballons à air"},
            {SystemLanguage.Italian, "Palloni ad aria"},
            {SystemLanguage.German, "Luftballons"},
            {SystemLanguage.Spanish, "Globos de aire"},
            {SystemLanguage.Korean, "공기풍선"},
            {SystemLanguage.Chinese, "气球"},
            {SystemLanguage.Japanese, "エアバルーン"},
            {SystemLanguage.English, "Air Balloons"},
        };

        private readonly Dictionary<SystemLanguage, string> _sizeLocalization = new Dictionary<SystemLanguage, string>
        {
            {SystemLanguage.Russian, "Размер"},
            {SystemLanguage.French, "Taille"},
            {SystemLanguage.Italian, "Dimensione"},
            {SystemLanguage.German, "Größe"},
            {SystemLanguage.Spanish, "Tamaño"},
            {SystemLanguage.Korean, "크기"},
            {SystemLanguage.Chinese, "尺寸"},
            {SystemLanguage.Japanese, "サイズ"},
            {SystemLanguage.English, "Size"},
        };

        /// <summary>
        /// FindObjectOfType returns null when the scene has no AppLocalizer, so one must exist
        /// before Init is called.
        /// </summary>
        public void Init(UILabel label, Category category)
        {
            _label = label;
            _category = category;
            _localizer = FindObjectOfType<AppLocalizer>();
            if (!_localizer.IsDefaultValues())
            {
                _systemLanguage = _localizer.GetCurrentLanguage();
                CheckFont();
            }
            else
            {
                // In the default state the font is left as it is and English text is used.
                _systemLanguage = SystemLanguage.English;
            }
            LocalizeText();
        }

        /// <summary>
        /// Thai shares the Chinese font; languages without a case keep the label's current font.
        /// </summary>
        private void CheckFont()
        {
            switch (_systemLanguage)
            {
                case SystemLanguage.Chinese:
                case SystemLanguage.Thai:
                    _label.bitmapFont = ChineseFont;
                    break;

                case SystemLanguage.Korean:
                    _label.bitmapFont = KoreanFont;
                    break;

                case SystemLanguage.Japanese:
                    _label.bitmapFont = JapaneseFont;
                    break;
            }
        }

        private void LocalizeText()
        {
            // For example, Thai gets the Chinese font in CheckFont but has no dictionary entry. It
            // is rewritten to English here, so the label shows English text in that font.
            if (!_numbersLocalization.ContainsKey(_systemLanguage))
            {
                _systemLanguage = SystemLanguage.English;
            }

            // A category without a case leaves the label text unchanged.
            switch (_category)
            {
                case Category.Numbers:
                    _label.text = _numbersLocalization[_systemLanguage];
                    break;

                case Category.Balloons:
                    _label.text = _balloonsLocalization[_systemLanguage];
                    break;

                case Category.Size:
                    _label.text = _sizeLocalization[_systemLanguage];
                    break;
            }
        }
    }
}
