/*
 * A serializable log record holding a session id, tag, timestamp, type code and text, with derived
 * properties for display. TagText and MessageText split a text that starts with "QuaneLin." at its
 * first colon, or if there is none at its first "()", into a tag and the rest. They fall back to
 * the stored Tag or the full Message when no split applies. DLPMessageList moves these records
 * through BinaryFormatter, which writes the private fields by name, so renaming or retyping them
 * stops older stored data from being read.
 */
using System;
using QuaneLin.DLPClasses.Properties;

namespace QuaneLin.DLPClasses
{
    [Serializable]
    public class DLPMessage
    {
        private const string Prefix = "QuaneLin.";

        private const string Suffix1 = ":";
        private const string Suffix2 = "()";

        // Fields
        private Guid _sessionID;
        /// <summary>
        /// Used as the tag only when Message does not carry its own "QuaneLin." tag; see TagText.
        /// </summary>
        private string _tag;
        private DateTime _dateTime;
        private int _type;
        private string _message;

        // Properties
        public Guid SessionID
        {
            get { return _sessionID; }
            set { _sessionID = value; }
        }

        public string Tag
        {
            get { return _tag; }
            set { _tag = value; }
        }

        public DateTime DateTime
        {
            get { return _dateTime; }
            set { _dateTime = value; }
        }

        public int Type
        {
            get { return _type; }
            set { _type = value; }
        }

        public string Message
        {
            get { return _message; }
            set { _message = value; }
        }

        /// <summary>
        /// For a message like "QuaneLin.X.Y: text", returns "QuaneLin.X.Y"; otherwise falls back to
        /// Tag.
        /// </summary>
        public string TagText
        {
            get
            {
                if (!string.IsNullOrEmpty(Message) && Message.StartsWith(Prefix))
                {
                    // The colon is searched first, so "QuaneLin.A: f()" splits at the colon, not
                    // at the parentheses.
                    int index = Message.IndexOf(Suffix1, StringComparison.Ordinal);
                    // With no colon the first "()" is used, so "QuaneLin.A.f() x" finds index 12
                    // and gives the tag "QuaneLin.A.f".
                    if (index == -1)
                        index = Message.IndexOf(Suffix2, StringComparison.Ordinal);

                    // Requires at least one character after the prefix, so "QuaneLin.: x" keeps
                    // the stored Tag.
                    if (index > Prefix.Length)
                        return Message.Substring(0, index);
                }

                return Tag;
            }
        }

        /// <summary>
        /// Mirror of TagText: returns what follows the separator, e.g. "QuaneLin.A: hi" gives " hi"
        /// with the leading space kept.
        /// </summary>
        public string MessageText
        {
            get
            {
                if (!string.IsNullOrEmpty(Message) && Message.StartsWith(Prefix))
                {
                    int index = Message.IndexOf(Suffix1, StringComparison.Ordinal);
                    int suffixLength = Suffix1.Length;

                    // The separator length has to follow the separator actually found, since "()"
                    // is two characters and the colon one.
                    if (index == -1)
                    {
                        index = Message.IndexOf(Suffix2, StringComparison.Ordinal);
                        suffixLength = Suffix2.Length;
                    }

                    // Text must remain after the separator: "QuaneLin.A.f() x" gives index 12 and
                    // 12 + 2 < 16, so " x" is returned; "QuaneLin.A:" gives 10 + 1 = 11, which is
                    // not below 11, so the whole Message is returned.
                    if (index > Prefix.Length && index + suffixLength < Message.Length)
                        return Message.Substring(index + suffixLength);
                }

                return Message;
            }
        }

        public string TypeText
        {
            get
            {
                // Only Error and Warning get their own strings; every other code, including 3 to
                // 5, maps to INFO.
                return Type == Constants.DLPMessageType.Error ? Resources.ERROR :
                    Type == Constants.DLPMessageType.Warning ? Resources.WARNING :
                    Resources.INFO;
            }
        }

        public string TypeTextShort
        {
            get
            {
                if (string.IsNullOrEmpty(TypeText))
                    return string.Empty;

                // The first character of the localized type string; the empty check above keeps
                // Substring from throwing on an empty resource.
                return TypeText.Substring(0, 1);
            }
        }

        /// <summary>
        /// Compares all five stored values one by one; this overloads rather than overrides
        /// Equals(object), so collections using default equality still compare references.
        /// </summary>
        public bool Equals(DLPMessage m)
        {
            if (SessionID != m.SessionID)
                return false;
            if (Tag != m.Tag)
                return false;
            // DateTime equality compares ticks only, so two values that differ only in Kind count
            // as equal.
            if (DateTime != m.DateTime)
                return false;
            if (Type != m.Type)
                return false;
            if (Message != m.Message)
                return false;

            return true;
        }

        /// <summary>
        /// Only the three user-facing codes count as visible; the control codes 3 to 5 are left
        /// out.
        /// </summary>
        public bool IsVisible => Type == Constants.DLPMessageType.Error ||
                                 Type == Constants.DLPMessageType.Info ||
                                 Type == Constants.DLPMessageType.Warning;
    }
}
