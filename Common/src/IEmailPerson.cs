using ExchangeRulesSupport;

namespace Common
{
    /// <summary>
    /// A sender or recipient of a message as the rules processor sees it.
    /// </summary>
    public interface IEmailPerson
    {
        UserAddress Address { get; }

        UserAddress[] OtherAddresses { get; }
    }
}
