/*
 * Applies each selected disclaimer rule to one message and then inserts any attachments the rules
 * produced. For every rule a processor is chosen from the message: clear-signed messages get the
 * signed/encrypted processor, and otherwise the body format picks the text, RTF or HTML processor.
 * Attachments reported by successful processors accumulate in one shared list. A single
 * CAttachmentsInserter adds them after all rules have run, so body changes from every rule come
 * before any attachment is added.
 */
using System;
using System.Collections.Generic;
using ExchangeRulesLib;
using Microsoft.Exchange.Data.Transport.Email;
using Microsoft.Exchange.Data.Mime;

namespace ExchangeRulesAgent
{
    internal class CRulesExecutor
    {
        #region members

        readonly ICollection<CRuleDescDisclaimer> m_rules = null;
        readonly CEmailMessageWrapper m_message = null;
        /// <summary>
        /// Filled across all rules by the per-rule Proceed and consumed once at the end of the
        /// public Proceed; it starts empty for each executor instance.
        /// </summary>
        readonly List<ExchangeRulesSupport.AttachDesc> m_attachmentsToAdd = new List<ExchangeRulesSupport.AttachDesc>();

        #endregion

        #region Public methods

        public CRulesExecutor(ICollection<CRuleDescDisclaimer> rules, CEmailMessageWrapper message)
        {
            m_rules = rules;
            m_message = message;
        }

        public void Proceed()
        {
            // A null or empty rule set ends here, so no attachment insertion happens either.
            if (m_rules == null || m_rules.Count < 1)
            {
                GlobalObjects.Instance.LogFile.LogInfo("No rules selected. System will not add any disclaimers/signatures.",
                                                        ExchangeRulesSupport.EnumAgentLogLevel.Info);
                return;
            }

            // Rules run in the collection's enumeration order, and each may work on a body already
            // changed by earlier ones.
            foreach (CRuleDescDisclaimer disclaimRule in m_rules)
            {
                Proceed(disclaimRule);
            }

            if (m_attachmentsToAdd != null && m_attachmentsToAdd.Count > 0)
            {
                CAttachmentsInserter attachInserter = new CAttachmentsInserter(m_message, m_attachmentsToAdd);
                attachInserter.Proceed();
            }
        }
        #endregion

        #region Private methods

        private void Proceed(CRuleDescDisclaimer rule)
        {
            GlobalObjects.Instance.LogFile.LogInfo(string.Format("Executing rule {0}", rule.Name),
                                                    ExchangeRulesSupport.EnumAgentLogLevel.Info);
            CMessageProcessor processor = null;

            // Security type is checked before body format, so a clear-signed message never reaches
            // the format-specific processors.
            if (m_message.Message.MessageSecurityType == MessageSecurityType.ClearSigned)
            {
                GlobalObjects.Instance.LogFile.LogInfo("The message is signed.", ExchangeRulesSupport.EnumAgentLogLevel.Info);

                processor = new CMessageProcessorSignedOrEncrypted(m_message, rule);
            }

            if (processor == null)
            {
                Body body = m_message.Message.Body;
                // Body formats other than Text, Rtf and Html leave processor null.
                switch (body.BodyFormat)
                {
                    case BodyFormat.Text:
                        processor = new CMessageProcessorPureText(m_message, rule);
                        break;
                    case BodyFormat.Rtf:
                        processor = new CMessageProcessorRtf(m_message, rule);
                        break;
                    case BodyFormat.Html:
                        processor = new CMessageProcessorHtml(m_message, rule);
                        break;
                }
            }

            if (processor == null)
            {
                GlobalObjects.Instance.LogFile.LogInfo("Cannot find appropriate processor for the message. Aborting.", ExchangeRulesSupport.EnumAgentLogLevel.Info);
                // Returns from this rule only; the loop in the public Proceed continues with the
                // next rule.
                return;
            }

            if (processor.Proceed())
            {
                GlobalObjects.Instance.LogFile.LogInfo(string.Format("Disclaimer of type [{0}] added.", processor.DisclaimerTypeDisplayName),
                                                        ExchangeRulesSupport.EnumAgentLogLevel.Info);

                // Attachments are collected only when Proceed reports success, so a rule that
                // added nothing contributes no files.
                if (processor.DisclaimerAttachments != null)
                {
                    foreach (ExchangeRulesSupport.AttachDesc attachDesc in processor.DisclaimerAttachments)
                    {
                        m_attachmentsToAdd.Add(attachDesc);
                    }
                }
            }
        }
        #endregion
    }
}
