/*
 * Plain holder that pairs a fixed text string with a language code; it only stores and returns the
 * two values.
 */
using CustomScale.Business.Common.SystemManage;

namespace CustomScale.Business.PropertyUI
{
    public class AlarmValue
    {
        private string _FixedText;
        private string _LanguageCode;

        public string FixedText { get => _FixedText; set => _FixedText = value; }
        public string LanguageCode { get => _LanguageCode; set => _LanguageCode = value; }
    }

}
