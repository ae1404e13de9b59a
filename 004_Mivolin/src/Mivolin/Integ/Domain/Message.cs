/*
 * Pairs a text with a Guid generated at construction; CustomMessage adds a second, caller-supplied
 * Guid and still gets its own new one through the base constructor.
 */
using System;

namespace Mivolin.Integ.Domain
{
    public class Message
    {
        private Guid _guid;
        private readonly string _text = string.Empty;

        public Message(string text)
        {
            _text = text;
            // Each instance gets a fresh Guid, so two messages with the same text still differ by
            // Guid.
            _guid = Guid.NewGuid();
        }

        public string Text
        {
            get { return _text; }
        }

        public Guid Guid
        {
            get { return _guid; }
            set { _guid = value; }
        }
    }

    public class CustomMessage : Message
    {
        private readonly Guid _MessageGuidToComeAfter;

        public CustomMessage(Guid messageGuidToComeAfter, string messageText) : base(messageText)
        {
            _MessageGuidToComeAfter = messageGuidToComeAfter;
        }

        public Guid MessageGuidToComeAfter
        {
            get { return _MessageGuidToComeAfter; }
        }
    }
}
