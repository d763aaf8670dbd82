/*
 * Holds four independent boolean tab flags, each false until set, with no logic.
 */
namespace JalreRia
{
    public class CRibbonSetting
    {
        public CRibbonSetting()
        {
        }

        public bool TabHtml { get; set; }

        public bool TabRtf { get; set; }

        public bool TabText { get; set; }

        public bool TabLibrary { get; set; }
    }
}
