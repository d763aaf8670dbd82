/*
 * An empty class whose parameterless constructor keeps no state and does nothing.
 */
namespace JalreRiaSupport
{
    public class CControlHtmlDesignViewFontSupport
    {
        public CControlHtmlDesignViewFontSupport()
        {
        }
    }
}
