/*
 * Exposes the app's persisted settings as typed properties on top of OptionsProviderBase. Each
 * property pairs a storage key constant with a default: getters read through GetValueOrDefault and
 * setters write through Save. Enum options are stored as their int values, and the settings bars
 * read these properties to seed their controls and assign them on done.
 */
using Assets.FenvilorLib.Unity3D.LocalStorage;
using System.Collections.Generic;

namespace Assets.Scripts.Pages.Settings
{
    public class OptionsProvider : OptionsProviderBase
    {
        /// <summary>
        /// Maps sound indices 0 through 8 to name strings; the readonly modifier fixes only the
        /// field's reference, not the dictionary's entries.
        /// </summary>
        public readonly Dictionary<int, string> SoundsPathes = new Dictionary<int, string>
                {
                    {0, "Default"},
                    {1, "French"},
                    {2, "Italian"},
                    {3, "German"},
                    {4, "Spanish"},
                    {5, "Russian"},
                    {6, "Korean"},
                    {7, "Thai"},
                    {8, "Japanese"}
                };

        #region NumbersLanguage

        private const string LanguageName = "Language";

        /// <summary>
        /// Returned by NumbersLanguage when nothing is stored under the Language key, so callers
        /// can compare against this constant to detect the unset case.
        /// </summary>
        public const string LanguageDefault = "DefaultValue";

        public string NumbersLanguage
        {
            get
            {
                return (string)GetValueOrDefault(LanguageName, LanguageDefault);
            }
            set
            {
                Save(LanguageName, value);
            }
        }

        #endregion

        #region NumbersRange

        /// <summary>
        /// Saved data is identified by the key string, not by the constant's name; changing
        /// "NumbersRange" would leave earlier saved values under the old key, so the getter would
        /// return the default.
        /// </summary>
        private const string LearnNumbersRangeName = "NumbersRange";

        private const EnumNumbersRange LearnNumbersRangeDefault = EnumNumbersRange.From1To10;

        public EnumNumbersRange NumbersRange
        {
            get
            {
                // GetValueOrDefault yields either a saved int or the boxed enum default passed in;
                // the getter unboxes it to int before casting back, matching the setter, which
                // stores (int)value.
                return (EnumNumbersRange)(int)GetValueOrDefault(LearnNumbersRangeName, LearnNumbersRangeDefault);
            }
            set
            {
                Save(LearnNumbersRangeName, (int)value);
            }
        }

        #endregion

        #region CountningRange

        /// <summary>
        /// The key is spelled CountingRange while the property is CountningRange; only the stored
        /// key matters for saved data.
        /// </summary>
        private const string CountingRangeName = "CountingRange";

        private const EnumCountingRange CountingRangeDefault = EnumCountingRange.From1To5;

        public EnumCountingRange CountningRange
        {
            get
            {
                // Example: with no saved value the getter returns From1To5; after the counting
                // bar's done handler sets From5To10, its int is saved and read back as From5To10.
                return (EnumCountingRange)(int)GetValueOrDefault(CountingRangeName, CountingRangeDefault);
            }
            set
            {
                Save(CountingRangeName, (int)value);
            }
        }

        #endregion

        #region AdditionRange

        private const string AdditionRangeName = "AdditionRange";

        private const EnumAdditionRange AdditionRangeDefault = EnumAdditionRange.From0To10;

        public EnumAdditionRange AdditionRange
        {
            get
            {
                return (EnumAdditionRange)(int)GetValueOrDefault(AdditionRangeName, AdditionRangeDefault);
            }
            set
            {
                Save(AdditionRangeName, (int)value);
            }
        }

        #endregion

        #region SubtractionRange

        private const string SubtractionRangeName = "SubtractionRange";

        private const EnumSubtractionRange SubtractionRangeDefault = EnumSubtractionRange.From0To10;

        public EnumSubtractionRange SubtractionRange
        {
            get
            {
                return (EnumSubtractionRange)(int)GetValueOrDefault(SubtractionRangeName, SubtractionRangeDefault);
            }
            set
            {
                Save(SubtractionRangeName, (int)value);
            }
        }

        #endregion

        #region AdvancedExerciseRange

        private const string AdvancedExerciseRangeName = "AdvancedExerciseRange";

        private const EnumAdvancedExerciseRange AdvancedExerciseRangeDefault = EnumAdvancedExerciseRange.From0To10;

        public EnumAdvancedExerciseRange AdvancedExerciseRange
        {
            get
            {
                return (EnumAdvancedExerciseRange)(int)GetValueOrDefault(AdvancedExerciseRangeName, AdvancedExerciseRangeDefault);
            }
            set
            {
                Save(AdvancedExerciseRangeName, (int)value);
            }
        }

        #endregion

        #region CompareRange

        private const string CompareRangeName = "CompareRange";

        /// <summary>
        /// The comparison range defaults to 1 - 20, not to the first choice offered by the settings
        /// bar.
        /// </summary>
        private const EnumCompareRange CompareRangeDefault = EnumCompareRange.From1To20;

        public EnumCompareRange CompareRange
        {
            get
            {
                return (EnumCompareRange)(int)GetValueOrDefault(CompareRangeName, CompareRangeDefault);
            }
            set
            {
                Save(CompareRangeName, (int)value);
            }
        }

        #endregion

        #region CountBalloons

        private const string CountBalloonsName = "CountBalloons";

        /// <summary>
        /// Matches the first triple button choice, two balloons.
        /// </summary>
        private const EnumCountBalloons CountBalloonsDefault = EnumCountBalloons.Balloons2;

        public EnumCountBalloons CountBalloons
        {
            get
            {
                return (EnumCountBalloons)(int)GetValueOrDefault(CountBalloonsName, CountBalloonsDefault);
            }
            set
            {
                Save(CountBalloonsName, (int)value);
            }
        }

        #endregion

        #region FindMatchSize

        private const string FindMatchSizeName = "FindMatchSize";

        /// <summary>
        /// Defaults to the smallest board listed by the find-match settings, 3 X 2.
        /// </summary>
        private const EnumFindMatchSize FindMatchSizeDefault = EnumFindMatchSize.Size3X2;

        public EnumFindMatchSize FindMatchSize
        {
            get
            {
                return (EnumFindMatchSize)(int)GetValueOrDefault(FindMatchSizeName, FindMatchSizeDefault);
            }
            set
            {
                Save(FindMatchSizeName, (int)value);
            }
        }

        #endregion
    }
}
