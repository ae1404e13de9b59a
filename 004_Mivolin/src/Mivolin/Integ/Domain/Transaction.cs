/*
 * Holds the state of one terminal transaction as read from a response. That state covers status,
 * pending question, terminal messages, receipts, card and reference data, and the Easyclaim,
 * Healthpoint and card-token fields. XmlResponseTransformer fills it through the settable
 * properties, and the COM-visible Get methods mirror those properties for COM clients. Messages
 * builds a merged view on each access by slotting custom messages among the terminal messages,
 * using the Guid each custom message names. AddCustomMessage, PreviousMessages and
 * MergeTerminalMessages all work through that merged view. Summary renders the state as a single
 * log line.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Runtime.InteropServices;
using Mivolin.Common.Utility.CompactFramework.Hacks;

namespace Mivolin.Integ.Domain
{
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("3869DC56-A74C-4d14-929D-E3CB1116A258")]
    [ComVisible(true)]
    public class Transaction : ITransaction
    {
        private string _id = string.Empty;
        private bool _hasQuestion = false;
        private List<string> _answers = new List<string>();
        private Question _question;
        private string _status = string.Empty;
        private Error _error;
        private string _result = string.Empty;
        private List<Message> _terminalMessages = new List<Message>();
        private List<CustomMessage> _customMessages = new List<CustomMessage>();
        private string _cardType = string.Empty;
        private string _authorisationCode = string.Empty;
        private string _referenceNumber = string.Empty;
        private List<Receipt> _receipts = new List<Receipt>();
        private IList<Error> _updateErrorsSinceComplete = new List<Error>();
        private int _tipAmount = 0;
        private string _completionReference;
        private string _tipCompletionReference;
        private string _extraData;
        private bool _isEasyclaim = false;
        private string _easyclaimTransactionID = String.Empty;
        private bool _isHealthpoint = false;
        private string _healthpointTransactionID = string.Empty;
        private string _healthpointTotalAmount = string.Empty;
        private string _healthpointSettlementDateTime = string.Empty;
        private string _healthpointTransactionDateTime = string.Empty;
        private string _healthpointMemberNumber = string.Empty;
        private string _healthpointProviderID = string.Empty;
        private string _healthpointServiceType = string.Empty;
        private string _healthpointClaimItems = string.Empty;
        private string _healthpointFreeText = string.Empty;
        private string _healthpointVoidResponseCode = string.Empty;
        private List<string> _healthpointMessages = new List<string>();
        private string _healthpointGapAmount = string.Empty;
        private string _easyclaimStatusCode = string.Empty;
        private string _healthpointPhfResponseCode;
        private string _healthpointPhfResponseCodeDescription;
        private string _healthpointErrorCode;
        private string _healthpointErrorDescription;
        private string _healthpointHealthFundName;
        private string _healthPointHealthFundIdentifyingDigits;
        private string _cardToken = string.Empty;
        private string _cardTokenExpiryDate = string.Empty;
        private string _cardTokenStatusCode = string.Empty;
        private string _cardTokenErrorMessage = string.Empty;
        /// <summary>
        /// Status values compared with ordinal string equality; Completed tests against COMPLETE.
        /// </summary>
        public const string APPROVED = "APPROVED";
        public const string CANCELLED = "CANCELLED";
        public const string COMPLETE = "COMPLETE";
        public const string DECLINED = "DECLINED";
        public const string PENDING = "PENDING";
        public const string REVERSAL_FAILED = "REVERSAL_FAILED";
        public const string REVERSED = "REVERSED";

        public Error Error
        {
            get { return _error; }
            set { _error = value; }
        }

        public IList<Error> UpdateErrorsSinceComplete
        {
            get { return _updateErrorsSinceComplete; }
            set { _updateErrorsSinceComplete = value; }
        }

        public List<Receipt> Receipts
        {
            get { return _receipts; }
            set { _receipts = value; }
        }

        public List<String> HealthpointMessages
        {
            set { _healthpointMessages = value; }
            get { return _healthpointMessages; }
        }

        /// <summary>
        /// Last receipt in the list, or null when there are none.
        /// </summary>
        public Receipt NewestReceipt
        {
            get { return GetLatestItem(Receipts); }
        }

        public string Status
        {
            get { return _status; }
            set { _status = value; }
        }

        public string ID
        {
            get { return _id; }
            set { _id = value; }
        }

        /// <summary>
        /// Read-only because it is derived: only the Question setter changes it.
        /// </summary>
        public bool HasQuestion
        {
            get { return _hasQuestion; }
        }

        public Question Question
        {
            get { return _question; }
            set
            {
                _question = value;
                // True only when a question exists and its text is non-empty.
                // XmlResponseTransformer always builds a Question, so a response without question
                // text still gives false here.
                _hasQuestion = (_question != null && !String.IsNullOrEmpty(_question.Text));
            }
        }

        public string Result
        {
            get { return _result; }
            set { _result = value; }
        }

        public bool Completed
        {
            get { return Status == COMPLETE; }
        }

        public bool ResultObtained
        {
            // False for both null and an empty result string.
            get { return !String.IsNullOrEmpty(_result); }
        }

        public string ResultWithEasyclaimPayloadElided
        {
            // Any ordinal, case-sensitive occurrence of "xml" replaces the whole result with a
            // fixed text. For example, "<?xml ...>" becomes "TRANSACTION COMPLETED", while "XML"
            // in upper case is returned unchanged.
            get { return _result != null && _result.IndexOf("xml", StringComparison.Ordinal) != -1 ? "TRANSACTION COMPLETED" : _result; }
        }

        public string CardType
        {
            get { return _cardType; }
            set { _cardType = value; }
        }

        public string ReferenceNumber
        {
            get { return _referenceNumber; }
            set { _referenceNumber = value; }
        }

        public string AuthorisationCode
        {
            get { return _authorisationCode; }
            set { _authorisationCode = value; }
        }

        public int TipAmount
        {
            get { return _tipAmount; }
            set { _tipAmount = value; }
        }

        public string CompletionReference
        {
            get { return _completionReference; }
            set { _completionReference = value; }
        }

        public string TipCompletionReference
        {
            set { _tipCompletionReference = value; }
            get { return _tipCompletionReference; }
        }

        public string ExtraData
        {
            set { _extraData = value; }
            get { return _extraData; }
        }

        public bool IsEasyclaim
        {
            set { _isEasyclaim = value; }
            get { return _isEasyclaim; }
        }

        public string EasyclaimTransactionID
        {
            set { _easyclaimTransactionID = value; }
            get { return _easyclaimTransactionID; }
        }

        /// <summary>
        /// Returns the same field as the EasyclaimStatusCode property.
        /// </summary>
        public string GetEasyclaimStatusCode()
        {
            return _easyclaimStatusCode;
        }

        public bool IsHealthpoint
        {
            set { _isHealthpoint = value; }
            get { return _isHealthpoint; }
        }

        public string HealthpointTransactionID
        {
            set { _healthpointTransactionID = value; }
            get { return _healthpointTransactionID; }
        }

        public string HealthpointTotalAmount
        {
            set { _healthpointTotalAmount = value; }
            get { return _healthpointTotalAmount; }
        }

        public string HealthpointSettlementDateTime
        {
            set { _healthpointSettlementDateTime = value; }
            get { return _healthpointSettlementDateTime; }
        }

        public string HealthpointTransactionDateTime
        {
            set { _healthpointTransactionDateTime = value; }
            get { return _healthpointTransactionDateTime; }
        }

        public string HealthpointMemberNumber
        {
            set { _healthpointMemberNumber = value; }
            get { return _healthpointMemberNumber; }
        }

        public string HealthpointProviderId
        {
            set { _healthpointProviderID = value; }
            get { return _healthpointProviderID; }
        }

        public string HealthpointServiceType
        {
            set { _healthpointServiceType = value; }
            get { return _healthpointServiceType; }
        }

        public string HealthpointClaimItems
        {
            set { _healthpointClaimItems = value; }
            get { return _healthpointClaimItems; }
        }

        public string HealthpointFreeText
        {
            set { _healthpointFreeText = value; }
            get { return _healthpointFreeText; }
        }

        public string HealthpointVoidResponseCode
        {
            get { return _healthpointVoidResponseCode; }
            set { _healthpointVoidResponseCode = value; }
        }

        public List<Message> Messages
        {
            // Builds a new list on every access but holds the same Message objects, so a change to
            // an item's Guid sticks to the stored message. Custom messages are placed in list
            // order. Example: terminal A(gA), B(gB) plus custom C bound to gA gives index 0 + 1,
            // so the result is A, C, B.
            get
            {
                var messages = new List<Message>();
                messages.AddRange(TerminalMessages);
                foreach (CustomMessage customMessage in CustomMessages)
                {
                    var boundToIndex = 0;
                    // For an unknown Guid the fallback index plus one decides the slot. If the
                    // list starts with a terminal message the fallback is -1, so the custom
                    // message goes to the front.
                    boundToIndex = FindIndexOfMessageWithGuid(customMessage.MessageGuidToComeAfter, messages) + 1;
                    messages = InsertOrAppendMessage(messages, customMessage, boundToIndex);
                }
                return messages;
            }
        }

        public string CurrentMessage
        {
            // Looks only at terminal messages, so custom messages never become current. Returns an
            // empty string when there are none.
            get
            {
                var message = string.Empty;
                var latestMessage = GetLatestItem(TerminalMessages);
                if (latestMessage != null)
                    message = latestMessage.Text;
                return message;
            }
        }

        public List<Message> TerminalMessages
        {
            get { return _terminalMessages; }
            set { _terminalMessages = value; }
        }

        public List<string> TerminalMessagesStrings
        {
            // Appends to the existing terminal messages instead of replacing them; there is no
            // getter.
            set
            {
                foreach (var messageText in value)
                    TerminalMessages.Add(new Message(messageText));
            }
        }

        public List<CustomMessage> CustomMessages
        {
            get { return _customMessages; }
            set { _customMessages = value; }
        }

        public string HealthpointGapAmount
        {
            set { _healthpointGapAmount = value; }
            get { return _healthpointGapAmount; }
        }

        public string EasyclaimStatusCode
        {
            set { _easyclaimStatusCode = value; }
            get { return _easyclaimStatusCode; }
        }

        public string HealthpointPhfResponseCode
        {
            set { _healthpointPhfResponseCode = value; }
            get { return _healthpointPhfResponseCode; }
        }

        public string HealthpointPhfResponseCodeDescription
        {
            set { _healthpointPhfResponseCodeDescription = value; }
            get { return _healthpointPhfResponseCodeDescription; }
        }

        public string HealthpointErrorCode
        {
            set { _healthpointErrorCode = value; }
            get { return _healthpointErrorCode; }
        }

        public string HealthpointErrorDescription
        {
            set { _healthpointErrorDescription = value; }
            get { return _healthpointErrorDescription; }
        }

        public string HealthpointHealthFundName
        {
            set { _healthpointHealthFundName = value; }
            get { return _healthpointHealthFundName; }
        }

        public string HealthpointHealthFundIdentifyingDigits
        {
            set { _healthPointHealthFundIdentifyingDigits = value; }
            get { return _healthPointHealthFundIdentifyingDigits; }
        }

        public string CardToken
        {
            set { _cardToken = value; }
            get { return _cardToken; }
        }

        public string CardTokenExpiryDateDate
        {
            set { _cardTokenExpiryDate = value; }
            get { return _cardTokenExpiryDate; }
        }

        public string CardTokenStatusCode
        {
            set { _cardTokenStatusCode = value; }
            get { return _cardTokenStatusCode; }
        }

        public string CardTokenErrorMessage
        {
            set { _cardTokenErrorMessage = value; }
            get { return _cardTokenErrorMessage; }
        }

        /// <summary>
        /// COM-visible accessors below return the same values as the matching properties.
        /// </summary>
        [ComVisible(true)]
        public String GetID()
        {
            return ID;
        }

        [ComVisible(true)]
        public int GetTipAmount()
        {
            return _tipAmount;
        }

        [ComVisible(true)]
        public String GetCardType()
        {
            return CardType;
        }

        [ComVisible(true)]
        public String[] GetReceipts()
        {
            // Returns the text of each receipt in order; other receipt data is dropped.
            var receipts = GetReceiptsAsStrings();
            return receipts.ToArray();
        }

        [ComVisible(true)]
        public String GetStatus()
        {
            return Status;
        }

        [ComVisible(true)]
        public String GetResult()
        {
            return Result;
        }

        [ComVisible(true)]
        public String GetTransactionReference()
        {
            return ReferenceNumber;
        }

        [ComVisible(true)]
        public String GetAuthorisationCode()
        {
            return AuthorisationCode;
        }

        [ComVisible(true)]
        public String GetTipCompletionReference()
        {
            return TipCompletionReference;
        }

        [ComVisible(true)]
        public String GetCompletionReference()
        {
            return CompletionReference;
        }

        [ComVisible(true)]
        public String GetExtraData()
        {
            return _extraData;
        }

        [ComVisible(true)]
        public String GetEasyclaimTransactionID()
        {
            return EasyclaimTransactionID;
        }

        [ComVisible(true)]
        public String GetHealthpointTransactionID()
        {
            return HealthpointTransactionID;
        }

        [ComVisible(true)]
        public String GetHealthpointTotalAmount()
        {
            return HealthpointTotalAmount;
        }

        [ComVisible(true)]
        public String GetHealthpointSettlementDateTime()
        {
            return HealthpointSettlementDateTime;
        }

        [ComVisible(true)]
        public String GetHealthpointTransactionDateTime()
        {
            return HealthpointTransactionDateTime;
        }

        [ComVisible(true)]
        public String GetHealthpointMemberNumber()
        {
            return HealthpointMemberNumber;
        }

        [ComVisible(true)]
        public String GetHealthpointProviderID()
        {
            return HealthpointProviderId;
        }

        [ComVisible(true)]
        public String GetHealthpointServiceType()
        {
            return HealthpointServiceType;
        }

        [ComVisible(true)]
        public String GetHealthpointClaimItems()
        {
            return HealthpointClaimItems;
        }

        [ComVisible(true)]
        public String GetHealthpointFreeText()
        {
            return HealthpointFreeText;
        }

        #pragma warning disable 612,618
        [ComVisible(true)]
        [Obsolete("Use the phf response code field")]
        public String GetHealthpointVoidResponseCode()
        {
            return HealthpointVoidResponseCode;
        }
        #pragma warning restore 612,618

        [ComVisible(true)]
        public String[] GetHealthpointMessages()
        {
            return HealthpointMessages.ToArray();
        }

        [ComVisible(true)]
        public String GetHealthpointGapAmount()
        {
            return HealthpointGapAmount;
        }

        [ComVisible(true)]
        public String GetHealthpointPhfResponseCode()
        {
            return _healthpointPhfResponseCode;
        }

        [ComVisible(true)]
        public String GetHealthpointPhfResponseCodeDescription()
        {
            return _healthpointPhfResponseCodeDescription;
        }

        [ComVisible(true)]
        public String GetHealthpointErrorCode()
        {
            return _healthpointErrorCode;
        }

        [ComVisible(true)]
        public String GetHealthpointErrorDescription()
        {
            return _healthpointErrorDescription;
        }

        [ComVisible(true)]
        public string GetHealthpointHealthFundName()
        {
            return _healthpointHealthFundName;
        }

        [ComVisible(true)]
        public string GetHealthpointHealthFundIdentifyingDigits()
        {
            return _healthPointHealthFundIdentifyingDigits;
        }

        [ComVisible(true)]
        public string GetCardToken()
        {
            return CardToken;
        }

        [ComVisible(true)]
        public string GetCardTokenExpiryDate()
        {
            return CardTokenExpiryDateDate;
        }

        [ComVisible(true)]
        public string GetCardTokenStatusCode()
        {
            return CardTokenStatusCode;
        }

        [ComVisible(true)]
        public string GetCardTokenErrorMessage()
        {
            return CardTokenErrorMessage;
        }

        public bool ErrorOccurred()
        {
            // Tests the Error set on this object; UpdateErrorsSinceComplete is not consulted.
            return _error != null;
        }

        /// <summary>
        /// Mutates and returns the same list. Any index at or beyond Count appends, so positions
        /// past the end never reach Insert.
        /// </summary>
        private List<Message> InsertOrAppendMessage(List<Message> allMessages, CustomMessage customMessage, int indexToInsertAt)
        {
            if (indexToInsertAt < allMessages.Count)
                allMessages.Insert(indexToInsertAt, customMessage);
            else
                allMessages.Add(customMessage);
            return allMessages;
        }

        /// <summary>
        /// Returns the first message with a matching Guid; if none matches, falls back to the slot
        /// rule for unbound messages.
        /// </summary>
        private int FindIndexOfMessageWithGuid(Guid guid, IList<Message> messages)
        {
            for (int i = 0; i < messages.Count; i++)
            {
                if (messages[i].Guid == guid)
                    return i;
            }
            return FindNextPlaceToInsertUnBoundCustomMessage(messages);
        }

        /// <summary>
        /// Returns the index just before the first terminal message, so the caller's +1 lands on
        /// it. This gives -1 when the list starts with a terminal message, and Count when the list
        /// is empty or holds only custom messages, which makes the caller append.
        /// </summary>
        private int FindNextPlaceToInsertUnBoundCustomMessage(IList<Message> messages)
        {
            for (int i = 0; i < messages.Count; i++)
            {
                if (messages[i].GetType() != typeof(CustomMessage))
                    return i - 1;
            }
            return messages.Count;
        }

        private List<string> GetReceiptsAsStrings()
        {
            var results = new List<string>();
            foreach (var receipt in Receipts)
                results.Add(receipt.Text);
            return results;
        }

        /// <summary>
        /// Returns default(T), null for reference types, when the list is null or empty; otherwise
        /// the last element.
        /// </summary>
        private static T GetLatestItem<T>(IList<T> list)
        {
            var result = default(T);
            if (list != null && list.Count > 0)
                result = list[list.Count - 1];
            return result;
        }

        /// <summary>
        /// Copies Guids position by position from the earlier messages onto the current merged
        /// view, stopping at the shorter list. Example: 3 existing and 2 current copies 2. Each
        /// access to Messages rebuilds the view, but the items are shared, so the Guids land on the
        /// stored messages.
        /// </summary>
        public void MergeTerminalMessages(List<Message> existingMessages)
        {
            for (var i = 0; i < existingMessages.Count && i < Messages.Count; i++)
            {
                Messages[i].Guid = existingMessages[i].Guid;
            }
        }

        public bool HasBeenStarted()
        {
            // A transaction counts as started once any status string has been set.
            return !string.IsNullOrEmpty(Status);
        }

        /// <summary>
        /// Lists all merged messages except the newest, newest first, each followed by Env.NewLine.
        /// Example: A, B, C gives "B", newline, "A", newline. With one message or none the result
        /// is empty.
        /// </summary>
        public string PreviousMessages()
        {
            var previousMessages = string.Empty;
            if (Messages != null)
            {
                // The list comes fresh from Messages, so removing and reversing here leaves the
                // stored message lists untouched.
                var reducedList = Messages;
                if (reducedList.Count > 1)
                {
                    reducedList.RemoveAt(reducedList.Count - 1);
                    reducedList.Reverse();
                    foreach (var message in reducedList)
                        previousMessages = previousMessages + message.Text + Env.NewLine;
                }
            }
            return previousMessages;
        }

        /// <summary>
        /// When custom messages already exist, the new one is bound to the Guid of the last merged
        /// message so it follows it. The first custom message gets a fresh Guid that matches
        /// nothing, so it is placed by the unbound-message rule.
        /// </summary>
        public void AddCustomMessage(string messageText)
        {
            CustomMessage customMessage;
            if (CustomMessages != null && CustomMessages.Count > 0)
                customMessage = new CustomMessage(Messages[Messages.Count - 1].Guid, messageText);
            else
                customMessage = new CustomMessage(Guid.NewGuid(), messageText);
            CustomMessages.Add(customMessage);
        }

        /// <summary>
        /// Builds one line such as "TxnID: 7, Status: PENDING, Latest Message: 'Insert card'".
        /// Optional parts are added only when non-empty; the tip is added only when positive.
        /// </summary>
        public string Summary()
        {
            var builder = new StringBuilder();
            builder.AppendFormat("TxnID: {0}", ID);
            builder.AppendFormat(", Status: {0}", Status);

            if (HasQuestion)
            {
                builder.AppendFormat(", Question: '{0}', Answers: [", Question.Text);
                foreach (var s in Question.Answers)
                    builder.AppendFormat("'{0}' ", s);
                builder.Append("], ");
            }
            else
                builder.Append(", ");

            if (!string.IsNullOrEmpty(CurrentMessage))
                builder.AppendFormat("Latest Message: '{0}'", CurrentMessage);
            if (Receipts.Count > 0)
                builder.AppendFormat(", {0} Receipt(s) Present", Receipts.Count);
            if (!string.IsNullOrEmpty(CardType))
                builder.AppendFormat(", Card Type: {0}", CardType);
            if (!string.IsNullOrEmpty(ReferenceNumber))
                builder.AppendFormat(", Ref No: {0}", ReferenceNumber);
            if (!string.IsNullOrEmpty(AuthorisationCode))
                builder.AppendFormat(", Auth Code: {0}", AuthorisationCode);
            if (!string.IsNullOrEmpty(EasyclaimTransactionID))
                builder.AppendFormat(", Easyclaim Tran ID: {0}", EasyclaimTransactionID);
            if (!string.IsNullOrEmpty(HealthpointTransactionID))
                builder.AppendFormat(", Healthpoint Tran ID: {0}", HealthpointTransactionID);
            if (TipAmount > 0)
                builder.AppendFormat(", Tip Amount: {0}", TipAmount);
            if (!string.IsNullOrEmpty(TipCompletionReference))
                builder.AppendFormat(", Tip Completion Ref: {0}", TipCompletionReference);
            if (!string.IsNullOrEmpty(CompletionReference))
                builder.AppendFormat(", Completion Ref: {0}", CompletionReference);
            if (!String.IsNullOrEmpty(Result))
                builder.AppendFormat(", Result: {0}", ResultWithEasyclaimPayloadElided);

            return builder.ToString();
        }
    }
}
