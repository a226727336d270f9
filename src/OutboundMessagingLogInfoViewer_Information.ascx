<%@ Control Language="c#" AutoEventWireup="false" Inherits="Welririx.Core.Messaging.OutboundMessagingLogInfoViewer_Information" CodeBehind="OutboundMessagingLog.aspx.cs" %>
<uie:EditBox ID="ebNoun" Bind="OutboxEntryLog.Noun" ReadOnly="true" runat="server" />
<uie:EditBox ID="ebVerb" Bind="OutboxEntryLog.Verb" ReadOnly="true" runat="server" />
<uie:EditBox ID="ebStatus" Bind="OutboxEntryLog.Status" ReadOnly="true" runat="server" />
<uie:EditBox ID="ebReSubmittedDate" Bind="OutboxEntryLog.ReSubmittedDate" ReadOnly="true" runat="server" />
<uie:EditBox ID="ebReSubmittedBy" Bind="OutboxEntryLog.ReSubmittedBy" ReadOnly="true" runat="server" />
<uie:EditBox ID="ebIgnoredDate" Bind="OutboxEntryLog.IgnoredDate" ReadOnly="true" runat="server" />
<uie:EditBox ID="ebIgnoredBy" Bind="OutboxEntryLog.IgnoredBy" ReadOnly="true" runat="server" />
<uie:EditBox ID="ebMessageModifiedDate" Bind="OutboxEntryLog.MessageModifiedDateTime" ReadOnly="true" runat="server" />
<uie:EditBox ID="ebMessageModifiedBy" Bind="OutboxEntryLog.MessageModifiedBy" ReadOnly="true" runat="server" />
<uie:EditBox ID="ebCreatedDate" Bind="OutboxEntryLog.CreatedDateTime" ReadOnly="true" runat="server" />
<uie:EditBox ID="ebProcessed" Bind="OutboxEntryLog.Processed" ReadOnly="true" runat="server" />
<uie:EditBox ID="ebTenantId" Bind="OutboxEntryLog.TenantId" ReadOnly="true" runat="server" />
<uie:EditBox ID="ebPriority" Bind="OutboxEntryLog.Priority" ReadOnly="true" runat="server" />
<uie:Label ID="lblHeaderMessageId" Text="Message Id" runat="server" />
<uie:EditBox ID="ebMessageId" Bind="OutboxEntryLog.MessageId" ReadOnly="true" runat="server" />
<uie:Label ID="lblError" Text="Error" runat="server" />
<uie:EditBox ID="ebError" Bind="OutboxEntryLog.Error" ReadOnly="true" runat="server" />
