/*
 * Defines the validation kinds and the interface through which embedded tab dialogs load rule
 * data, write it back, validate it for a given navigation action and receive focus.
 */
using ExchangeRulesLib;

namespace ExchangeRulesAdministrator
{
    public enum EnumEmbeddedDialogValidationType
    {
        validationNone,
        validationFreeSelection,
        validationNextButton,
        validationFinishButton,
        MoveOut
    }

    /// <summary>
    /// Interface for embedded tab dialog
    /// </summary>
    internal interface IEmbeddedDialog<TRuleDesc> where TRuleDesc : CRuleDesc
    {
        void SetData(TRuleDesc rule, CRuleDescContainer rulesContainer);
        void GetData(TRuleDesc rule);
        bool ValidateData(EnumEmbeddedDialogValidationType type);
        void OnSetFocus();
    }
}
