using System.Collections.Generic;

namespace SentItemsUpdater.UI.Support
{
    /// <summary>
    /// A step's check: runs its command (when there is one), asks the condition and runs
    /// CommandsCheckTrue or CommandsCheckFalse by the answer; a missing list runs nothing.
    /// </summary>
    public class CInstallSentItemsUpdaterStepCheck
    {
        private CCommandPS m_command;
        private CCommandConditionsPS m_conditions;

        public CInstallSentItemsUpdaterStepCheck(CCommandPS command, CCommandConditionsPS conditions)
        {
            m_command = command;
            m_conditions = conditions;
        }

        public List<CCommandPS> CommandsCheckTrue { get; set; }
        public List<CCommandPS> CommandsCheckFalse { get; set; }

        public void Proceed()
        {
            if (m_command != null)
                m_command.Proceed();
            List<CCommandPS> commands = m_conditions.Proceed() ? CommandsCheckTrue : CommandsCheckFalse;
            if (commands == null)
                return;
            foreach (CCommandPS command in commands)
                command.Proceed();
        }
    }
}
