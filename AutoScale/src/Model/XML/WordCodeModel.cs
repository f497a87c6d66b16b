/*
 * Word code text for localising controls. Each WordCodeModel gives one control's text in one
 * language, and a WordCodeGroupModel gathers those of one screen under its group name.
 */
using System.Collections.Generic;

namespace AutoScale.Model.XML
{
    /// <summary>
    /// 字码: 一个控件在一种语言下的文字
    /// </summary>
    public class WordCodeModel
    {
        public string Code { get; set; }

        public string ControlName { get; set; }

        public string LanguageCode { get; set; }

        public string LanguageText { get; set; }
    }

    /// <summary>
    /// 字码群组: 一个画面(群组)的控件字码
    /// </summary>
    public class WordCodeGroupModel
    {
        public string GroupName { get; set; }

        public List<WordCodeModel> ListWordCodeModels { get; set; }
    }
}
