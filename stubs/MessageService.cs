// Stand-in for the inbound message handlers and the remote endpoint that outbound messages are sent
// to; both are outside the messaging log. A message whose XML is well-formed is accepted, one that
// is not is refused with the parser's message.
using System.Xml;

namespace Welririx.Core.ServerServices
{
    public static class MessageService
    {
        /// <summary>
        ///   Hands an inbound message to its handler.
        /// </summary>
        public static Result Process(string message)
        {
            return Accept(message);
        }

        /// <summary>
        ///   Sends an outbound message to the remote endpoint.
        /// </summary>
        public static Result Send(string message)
        {
            return Accept(message);
        }

        private static Result Accept(string message)
        {
            try
            {
                new XmlDocument().LoadXml(message ?? "");
                return Result.Success;
            }
            catch (XmlException ex)
            {
                return new Result(typeof(MessageService), 1, ResultSeverity.Error, ex.Message);
            }
        }
    }
}
