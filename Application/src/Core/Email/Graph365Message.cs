/*
 * Nested classes form a message object: subject, a body with content type and content, and a list
 * of recipients, each wrapping one address.
 */
using System.Collections.Generic;

namespace Application.Core.Email;

public class Graph365Message
{
    public GraphMessage Message { get; set; }

    public class GraphMessage
    {
        public string Subject { get; set; }
        public ItemBody Body { get; set; }
        public List<Recipient> ToRecipients { get; set; }

        public class ItemBody
        {
            public string ContentType { get; set; }
            public string Content { get; set; }
        }

        public class Recipient
        {
            public GraphEmailAddress EmailAddress { get; set; }

            public class GraphEmailAddress
            {
                public string Address { get; set; }
            }
        }
    }
}
