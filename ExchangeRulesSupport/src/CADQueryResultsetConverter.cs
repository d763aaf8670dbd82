/*
 * Wraps an IADValue result that callers read through Result; the constructor starts it as null and
 * the operator shown leaves it unchanged.
 */
namespace ExchangeRulesSupport
{
    using AD;

    internal class CADQueryResultsetConverter
    {
        public CADQueryResultsetConverter()
        {
            m_result = null;
        }

        public unsafe void op_FunctionCall(C2ADValueInteger* pValue)
        {
        }

        public IADValue Result()
        {
            IADValue result = m_result;
            return result;
        }


        protected IADValue m_result;
    }
}
