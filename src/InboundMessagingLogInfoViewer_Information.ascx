<%@ Control Language="c#" AutoEventWireup="false" Inherits="Welririx.Core.Messaging.InboundMessagingLogInfoViewer_Information" CodeBehind="InboundMessagingLogInfoViewer_Information.ascx.cs" %>
<uie:EditBox ID="ebNoun" Bind="InboxEntryLog.Noun" ReadOnly="true" runat="server" />
<uie:EditBox ID="ebVerb" Bind="InboxEntryLog.Verb" ReadOnly="true" runat="server" />
<uie:EditBox ID="ebStatus" Bind="InboxEntryLog.Status" ReadOnly="true" runat="server" />
<uie:EditBox ID="ebStartedDate" Bind="InboxEntryLog.BeginProcessingDate" ReadOnly="true" runat="server" />
<uie:EditBox ID="ebCompletedDate" Bind="InboxEntryLog.CompletedProcessingDate" ReadOnly="true" runat="server" />
<uie:EditBox ID="ebReProcessedDate" Bind="InboxEntryLog.ReProcessedDate" ReadOnly="true" runat="server" />
<uie:EditBox ID="ebReProcessedBy" Bind="InboxEntryLog.ReProcessedBy" ReadOnly="true" runat="server" />
<uie:EditBox ID="ebIgnoredDate" Bind="InboxEntryLog.IgnoredDate" ReadOnly="true" runat="server" />
<uie:EditBox ID="ebIgnoredBy" Bind="InboxEntryLog.IgnoredBy" ReadOnly="true" runat="server" />
<uie:EditBox ID="ebMessageModifiedDate" Bind="InboxEntryLog.MessageModifiedDateTime" ReadOnly="true" runat="server" />
<uie:EditBox ID="ebMessageModifiedBy" Bind="InboxEntryLog.MessageModifiedBy" ReadOnly="true" runat="server" />
<uie:EditBox ID="ebCreatedDate" Bind="InboxEntryLog.CreatedDateTime" ReadOnly="true" runat="server" />
<uie:EditBox ID="ebProcessed" Bind="InboxEntryLog.Processed" ReadOnly="true" runat="server" />
<uie:EditBox ID="ebTenantId" Bind="InboxEntryLog.TenantId" ReadOnly="true" runat="server" />
<uie:EditBox ID="ebPriority" Bind="InboxEntryLog.Priority" ReadOnly="true" runat="server" />
<uie:Label ID="lblHeaderMessageId" Text="Message Id" runat="server" />
<uie:EditBox ID="ebMessageId" Bind="InboxEntryLog.MessageId" ReadOnly="true" runat="server" />
<uie:Label ID="lblError" Text="Error" runat="server" />
<uie:EditBox ID="ebError" Bind="InboxEntryLog.Error" ReadOnly="true" runat="server" />
