/*
 * Hooks the routing agent's routed-message event and decides for each message whether to run the
 * rules pipeline inline or on a thread-pool thread, depending on the SynchronousProcessing
 * registry flag. OnRoutedMessageHandler logs a header and wraps the event source and arguments in
 * a RoutedMessageEventHandlerContext. RoutedMessageEventHandler then filters out messages it won't
 * touch, loads settings, gets the disclaimer rules from FindRules, runs them with CRulesExecutor
 * and passes the item to archiving. With the split option on, FindRules may fork the message so
 * that recipients with differing rules are separated. Shared state is reached through
 * GlobalObjects.Instance, and the context is completed on every exit from the worker's try block
 * so an asynchronous event is always finished.
 */
using System;

using Microsoft.Exchange.Data.Transport;
using Microsoft.Exchange.Data.Transport.Routing;
using Microsoft.Exchange.Data.Transport.Email;

namespace ExchangeRulesAgent
{
  /// <summary>
  /// Carries what the worker needs across the thread-pool hop. The three-argument constructor is
  /// for the asynchronous path. The two-argument one leaves the async context null, so Complete
  /// does nothing.
  /// </summary>
  internal class RoutedMessageEventHandlerContext
  {
    public RoutedMessageEventHandlerContext(RoutedMessageEventSource routedMessageEventSource,
                                            QueuedMessageEventArgs queuedMessageEventArgs,
                                            AgentAsyncContext asyncAgentContext)
    {
      m_routedMessageEventSource = routedMessageEventSource;
      m_queuedMessageEventArgs = queuedMessageEventArgs;
      m_asyncAgentContext = asyncAgentContext;
    }
    public RoutedMessageEventHandlerContext(RoutedMessageEventSource routedMessageEventSource,
                                            QueuedMessageEventArgs queuedMessageEventArgs)
    {
      m_routedMessageEventSource = routedMessageEventSource;
      m_queuedMessageEventArgs = queuedMessageEventArgs;
    }
    /// <summary>
    /// Finishes the asynchronous event when one was taken. For a context built without an
    /// AgentAsyncContext this is a no-op, so the worker can call it unconditionally.
    /// </summary>
    public void Complete()
    {
      if (m_asyncAgentContext != null)
        m_asyncAgentContext.Complete();
    }
    public RoutedMessageEventSource RoutedMessageEventSource
    {
      get
      {
        return m_routedMessageEventSource;
      }
    }
    public QueuedMessageEventArgs QueuedMessageEventArgs
    {
      get
      {
        return m_queuedMessageEventArgs;
      }
    }
    private RoutedMessageEventSource m_routedMessageEventSource;
    private QueuedMessageEventArgs m_queuedMessageEventArgs;
    /// <summary>
    /// Null on the synchronous path.
    /// </summary>
    private AgentAsyncContext m_asyncAgentContext;
  }


  internal class CAgent : RoutingAgent
  {
    /// <summary>
    /// Registered once per agent instance, so every routed message on this agent enters through
    /// OnRoutedMessageHandler.
    /// </summary>
    public CAgent()
    {
      this.OnRoutedMessage +=
        new RoutedMessageEventHandler(OnRoutedMessageHandler);
    }

    private void OnRoutedMessageHandler(
      RoutedMessageEventSource source, QueuedMessageEventArgs args)
    {
      // Read for each message before the lock is taken; the value chooses the path for this
      // message only.
      bool bSynchronousProcessing = GlobalObjects.Instance.RegistryConfig.SynchronousProcessing;

      // The lock is per agent instance. On the synchronous path all rule processing runs inside
      // it, so that agent handles its messages one at a time. On the asynchronous path only the
      // header logging and the queueing are serialized, and the work itself runs outside the lock.
      lock(m_syncRoot)
      {
        MailItem mailItem = args.MailItem;
        EmailMessage message = mailItem.Message;

        GlobalObjects.Instance.LogFile.LogInfo(
          "", ExchangeRulesSupport.EnumAgentLogLevel.Normal);

        GlobalObjects.Instance.LogFile.LogInfo(
          "---------------------------------------", ExchangeRulesSupport.EnumAgentLogLevel.Normal);
        GlobalObjects.Instance.LogFile.LogInfo(
          String.Format("New routed message detected: '{0}', {1}",
          message.Subject, message.MessageId), ExchangeRulesSupport.EnumAgentLogLevel.Normal);
        GlobalObjects.Instance.LogFile.LogInfo(
          "---------------------------------------", ExchangeRulesSupport.EnumAgentLogLevel.Normal);

        if (bSynchronousProcessing)
        {
          GlobalObjects.Instance.LogFile.LogInfo(
            "Queued for synchronous processing", ExchangeRulesSupport.EnumAgentLogLevel.Normal);

          RoutedMessageEventHandlerContext context =
            new RoutedMessageEventHandlerContext(source, args);
          RoutedMessageEventHandler(context);
        }
        else
        {
          GlobalObjects.Instance.LogFile.LogInfo(
            "Queued for asynchronous processing", ExchangeRulesSupport.EnumAgentLogLevel.Normal);

          // GetAgentAsyncContext tells Exchange that the event will finish later; the worker's
          // finally block calls Complete on the context that wraps it.
          AgentAsyncContext asyncAgentContext = this.GetAgentAsyncContext();
          RoutedMessageEventHandlerContext context =
            new RoutedMessageEventHandlerContext(source, args, asyncAgentContext);

          // The worker receives the context as an object and casts it back; its exceptions are
          // caught inside the worker, not here.
          System.Threading.ThreadPool.QueueUserWorkItem(
              new System.Threading.WaitCallback(RoutedMessageEventHandler),
              context);
        }
      }
    }

    /// <summary>
    /// Worker shared by both paths. It returns early, leaving the message untouched, for:
    /// non-interpersonal messages (unless ProcessNonIPM is set and the message isn't opaque),
    /// system messages, calendar items, signed, encrypted or opaque-signed messages, and messages
    /// with no sender. The finally block completes the context after those returns and after an
    /// exception.
    /// </summary>
    private static void RoutedMessageEventHandler(Object _context)
    {
      RoutedMessageEventHandlerContext context =
               _context as RoutedMessageEventHandlerContext;
      // A non-context argument ends the call here, before the try block, so there is no context to
      // complete.
      if (context == null)
        return;

      try
      {
        QueuedMessageEventArgs args = context.QueuedMessageEventArgs;
        MailItem mailItem = args.MailItem;
        EmailMessage emailMessage = mailItem.Message;
        EnvelopeRecipientCollection recipients = mailItem.Recipients;
        ExchangeRulesSupport.IAgentLogFile logFile = GlobalObjects.Instance.LogFile;

        GlobalObjects.Instance.LogFile.ResetIfNecessary();

        logFile.LogInfo(
          "", ExchangeRulesSupport.EnumAgentLogLevel.Normal);
        logFile.LogInfo(
          String.Format("Processing message: '{0}', {1}",
          emailMessage.Subject, emailMessage.MessageId), ExchangeRulesSupport.EnumAgentLogLevel.Normal);

        if (!emailMessage.IsInterpersonalMessage)
        {
          bool bProcessNonIPM = GlobalObjects.Instance.RegistryConfig.ProcessNonIPM;
          // With ProcessNonIPM set, non-interpersonal messages go on to processing unless they are
          // opaque; without it they are all skipped.
          if (bProcessNonIPM)
          {
            if (emailMessage.IsOpaqueMessage)
            {
              logFile.LogInfo(
                "Message is opaque. Skipping it", ExchangeRulesSupport.EnumAgentLogLevel.Normal);
              return;
            }
            else
            {
              logFile.LogInfo(
                "Processing non interpersonal message.", ExchangeRulesSupport.EnumAgentLogLevel.Normal);
            }
          }
          else
          {
            logFile.LogInfo(
              "Non interpersonal message. Skipping it.", ExchangeRulesSupport.EnumAgentLogLevel.Normal);
            return;
          }
        }

        if (emailMessage.IsSystemMessage)
        {
          logFile.LogInfo(
            "System message. Skipping it.", ExchangeRulesSupport.EnumAgentLogLevel.Normal);
          return;
        }

        if (emailMessage.CalendarPart != null)
        {
          logFile.LogInfo(
            "Calendar message. Skipping it.", ExchangeRulesSupport.EnumAgentLogLevel.Normal);
          return;
        }

        // Only these three security types stop processing; any other value falls through and
        // continues.
        switch (emailMessage.MessageSecurityType)
        {
          case MessageSecurityType.ClearSigned:
            logFile.LogInfo(
              "The message is signed. Skipping it.", ExchangeRulesSupport.EnumAgentLogLevel.Normal);
            return;
          case MessageSecurityType.Encrypted:
            logFile.LogInfo(
              "The message is encrypted. Skipping it.", ExchangeRulesSupport.EnumAgentLogLevel.Normal);
            return;
          case MessageSecurityType.OpaqueSigned:
            logFile.LogInfo(
              "The message is opaque signed. Skipping it.", ExchangeRulesSupport.EnumAgentLogLevel.Normal);
            return;
        }

        EmailRecipient sender = emailMessage.Sender;
        if (sender == null)
        {
          logFile.LogInfo(
            "The message has no sender. Skipping it.", ExchangeRulesSupport.EnumAgentLogLevel.Normal);
          return;
        }

        // Settings are loaded fresh for every message. The log limits and level are applied before
        // rule selection, so DumpSelectionTrack sees the current level.
        ExchangeRulesLib.CSettings settings = new ExchangeRulesLib.CSettings();
        settings.Load();
        logFile.SetMaxLogsCount((int)settings.LogFile.MaxLogCount);
        logFile.LogLevel = settings.LogFile.LogLevel;

        CEmailMessageWrapper mailMessageWrapper = new CEmailMessageWrapper(mailItem, emailMessage);
        ExchangeRulesSupport.UserAddress senderAddress = mailMessageWrapper.SenderAddress;
        logFile.LogInfo(
          String.Format("Sender : {0}, {1}", senderAddress.SmtpAddress, senderAddress.DistinguishedName),
          ExchangeRulesSupport.EnumAgentLogLevel.Normal);
        logFile.LogInfo(
          String.Format("Recipients : {0}", mailMessageWrapper.RecipientsString),
          ExchangeRulesSupport.EnumAgentLogLevel.Normal);

        // FindRules may fork the message as a side effect before the returned rules are applied to
        // this message by CRulesExecutor.
        System.Collections.Generic.ICollection<ExchangeRulesLib.CRuleDescDisclaimer> disclaimerRules =
          FindRules(mailMessageWrapper, settings, logFile, context.RoutedMessageEventSource);

        CRulesExecutor rulesExecutor = new CRulesExecutor(
          disclaimerRules, mailMessageWrapper);

        rulesExecutor.Proceed();

        ExchangeRulesSupport.Services.CConfig cfg = GlobalObjects.Instance.ServicesContainer.GetService<ExchangeRulesSupport.Services.CConfig>();
        cfg.Placeholder5(0, 2, logFile);

        MessageArchiveService archiveService = GlobalObjects.Instance.ServicesContainer.GetService<MessageArchiveService>();
        // Archiving runs only when an archive service is registered in the container.
        if (archiveService != null)
          archiveService.ArchiveMessage(settings.Archiving, mailItem);

        logFile.LogInfo(
          "Finished", ExchangeRulesSupport.EnumAgentLogLevel.Normal);       
      }
      catch (Exception exc)
      {
        // Exceptions are written to the agent log and the system event log and are not rethrown.
        GlobalObjects.Instance.LogFile.LogException(exc);
        GlobalObjects.Instance.LogFile.SystemEventLogError(exc.Message);
      }
      finally
      {
        // Runs on every exit from the try block, including the skip returns; on the synchronous
        // path it does nothing.
        context.Complete();
      }
    }

    /// <summary>
    /// Without SplitMessages, rules are searched once for the sender against all recipients. With
    /// it, rules are searched per recipient and compared with the first recipient's set through
    /// CRulesVector.Equals. Recipients whose set matches the first are collected, and if fewer than
    /// all recipients match, the collected ones go to eventSource.Fork. The split branch returns
    /// the first recipient's rules, or null when there are no recipients. Example: for recipients
    /// A, B, C where C matches A but B differs, commonRecipients is [A, C], 2 &lt; 3, so Fork
    /// receives A and C and A's rules are returned.
    /// </summary>
    private static System.Collections.Generic.ICollection<ExchangeRulesLib.CRuleDescDisclaimer> FindRules(
      CEmailMessageWrapper mailMessageWrapper,
      ExchangeRulesLib.CSettings settings,
      ExchangeRulesSupport.IAgentLogFile logFile,
      RoutedMessageEventSource eventSource)
    {
      ExchangeRulesSupport.UserAddress senderAddress = mailMessageWrapper.SenderAddress;

      if (!settings.AdvancedSettings.SplitMessages)
      {
        // The selection track gathers the matching decisions for DumpSelectionTrack.
        ExchangeRulesLib.CTreeNode<ExchangeRulesLib.CSelectionTrackItem> selectionTrack =
          new ExchangeRulesLib.CTreeNode<ExchangeRulesLib.CSelectionTrackItem>(
          new ExchangeRulesLib.CSelectionTrackItem("Rule selection track"));

        ExchangeRulesLib.CUserFilterOptions filterOptions = GlobalObjects.Instance.RegistryConfig.UserFilterOptions;
        System.Collections.Generic.ICollection<ExchangeRulesLib.CRuleDescDisclaimer> foundRules =
        settings.RulesContainer.FindDisclaimerRules(senderAddress, mailMessageWrapper.Recipients, GlobalObjects.Instance.ADCache, filterOptions,
          selectionTrack, logFile);

        DumpSelectionTrack(selectionTrack, 0, logFile);
        return foundRules;
      }
      else
      {
        CRulesVector rulesVector = null;
        System.Collections.Generic.List<ExchangeRulesSupport.UserAddress> commonRecipients =
          new System.Collections.Generic.List<ExchangeRulesSupport.UserAddress>();

        foreach (ExchangeRulesSupport.UserAddress recipientAddress in mailMessageWrapper.Recipients)
        {
          logFile.LogInfo("", ExchangeRulesSupport.EnumAgentLogLevel.Detailed);
          logFile.LogInfo(String.Format("Checking rules selection for recipient '{0}'", recipientAddress.SmtpAddress),
            ExchangeRulesSupport.EnumAgentLogLevel.Detailed);

          ExchangeRulesLib.CTreeNode<ExchangeRulesLib.CSelectionTrackItem> selectionTrack =
            new ExchangeRulesLib.CTreeNode<ExchangeRulesLib.CSelectionTrackItem>(
            new ExchangeRulesLib.CSelectionTrackItem("Rule selection track"));

          ExchangeRulesLib.CUserFilterOptions filterOptions = GlobalObjects.Instance.RegistryConfig.UserFilterOptions;
          System.Collections.Generic.ICollection<ExchangeRulesLib.CRuleDescDisclaimer> foundRules =
            settings.RulesContainer.FindDisclaimerRules(senderAddress, new ExchangeRulesSupport.UserAddress[] { recipientAddress }, GlobalObjects.Instance.ADCache, filterOptions,
            selectionTrack, logFile);

          // Wrapping the result lets rule sets be compared with Equals. A set that differs from
          // the first is neither collected nor compared with other differing sets.
          CRulesVector currentRulesVector = new CRulesVector(foundRules);

          if (rulesVector == null)
          {
            rulesVector = currentRulesVector;
            commonRecipients.Add(recipientAddress);
          }
          else if (rulesVector.Equals(currentRulesVector))
          {
            commonRecipients.Add(recipientAddress);
          }

          DumpSelectionTrack(selectionTrack, 0, logFile);
        }

        // A fork happens only when at least one recipient's rules differ. CForkedRecipsContainer
        // drops addresses it can't map to envelope recipients, and an empty container skips the
        // fork.
        if (commonRecipients.Count < mailMessageWrapper.RecipientsCount)
        {
          CForkedRecipsContainer forkedRecipsContainer =
            new CForkedRecipsContainer(commonRecipients, mailMessageWrapper);

          if (forkedRecipsContainer.Count > 0)
          {
            logFile.LogInfo(
              String.Format("Splitting message for recipients '{0}'", forkedRecipsContainer.ToString()),
              ExchangeRulesSupport.EnumAgentLogLevel.Normal);

            eventSource.Fork(forkedRecipsContainer);
          }
        }

        return rulesVector;
      }
    }

    /// <summary>
    /// Writes the tree depth-first at Detailed level with one tab per depth, so a string in a
    /// direct child of the root is logged as a tab followed by the text. Empty strings are skipped,
    /// and at Normal level nothing is written.
    /// </summary>
    private static void DumpSelectionTrack(
      ExchangeRulesLib.CTreeNode<ExchangeRulesLib.CSelectionTrackItem> selectionTrack,
      int iNestingLevel,
      ExchangeRulesSupport.IAgentLogFile logFile)
    {
      if (logFile.LogLevel == ExchangeRulesSupport.EnumAgentLogLevel.Normal)
        return;

      foreach (string strElement in selectionTrack.Data)
      {
        if (strElement.Length >= 1)
        {
          string strLogMessage = new string('\t', iNestingLevel) + strElement;
          logFile.LogInfo(strLogMessage, ExchangeRulesSupport.EnumAgentLogLevel.Detailed);
        }
      }

      foreach (ExchangeRulesLib.CTreeNode<ExchangeRulesLib.CSelectionTrackItem> childTreeNode in
        selectionTrack.Children)
      {
        DumpSelectionTrack(childTreeNode, iNestingLevel + 1, logFile);
      }
    }

    /// <summary>
    /// Per-instance lock used by OnRoutedMessageHandler.
    /// </summary>
    private object m_syncRoot = new Object();
  }
}
