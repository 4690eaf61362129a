/*
 * Loads a small message list from an in-memory XML document and checks lookups by message ID and
 * the mapping from error codes to message IDs. xUnit builds a new instance for each test, so the
 * constructor reloads the list before every test.
 */
using System.IO;
using System.Text;
using Xunit;

namespace NaviStudioCommon.Tests
{
    public class MessageTests
    {
        private const string MessageXml =
            "<MessageList>" +
            "<Message Msg_ID=\"Protocol2_txt#41\" MessageType=\"ERROR\" ButtonType=\"OK\" IsVariable=\"NO\" Text=\"契約中です\"/>" +
            "<Message Msg_ID=\"Other_txt#05\" MessageType=\"WARNING\" ButtonType=\"OKCANCEL\" IsVariable=\"YES\" Text=\"通信エラー\"/>" +
            "<Message Msg_ID=\"Variable\" IsVariable=\"YES\" Text=\"$YES＄x＄\"/>" +
            "<Message Msg_ID=\"Plain\" IsVariable=\"NO\" Text=\"IsVariable YES $YES＄x＄\"/>" +
            "</MessageList>";

        public MessageTests()
        {
            // Init reads from a stream, so no file is needed, and its true result means the XML
            // was accepted.
            Assert.True(MessageList.Init(new MemoryStream(Encoding.UTF8.GetBytes(MessageXml))));
        }

        [Fact]
        public void ErrorCodeLeadsToItsMessage()
        {
            string strMsgID = NaviStudioErrorMessage.GetErrorMessageID(0x6101F374);

            Assert.Equal("Protocol2_txt#41", strMsgID);
            Assert.Equal("契約中です", MessageList.GetMsgText(strMsgID));
            Assert.Equal("ERROR", MessageList.GetMsgType(strMsgID));
            Assert.Equal("OK", MessageList.GetMsgButton(strMsgID));
            Assert.False(MessageList.GetMsgIsVariable(strMsgID));
            // Other_txt#05 is listed with IsVariable YES, the contrast to the NO of the entry
            // checked above.
            Assert.True(MessageList.GetMsgIsVariable("Other_txt#05"));
        }

        [Fact]
        public void OnlyTheIsVariableAttributeMakesATextVariable()
        {
            Assert.NotEqual("$YES＄x＄", MessageList.GetMsgText("Variable"));
            // Plain holds the same pattern, and even the words IsVariable YES, in its text, yet
            // comes back exactly as written.
            Assert.Equal("IsVariable YES $YES＄x＄", MessageList.GetMsgText("Plain"));
        }

        [Fact]
        public void UnknownMessageIDGivesNothing()
        {
            Assert.Null(MessageList.GetMsgText("Unknown"));
            Assert.Null(MessageList.GetMsgType("Unknown"));
            Assert.Null(MessageList.GetMsgButton("Unknown"));
            // An unknown ID gives null for the text fields and false for the flag, with no
            // exception.
            Assert.False(MessageList.GetMsgIsVariable("Unknown"));
        }

        [Theory]
        [InlineData(0x6100021Cu, "Protocol2_txt#36")]  // HTTP server error range
        [InlineData(0x6101F374u, "Protocol2_txt#41")]  // ITT common error
        [InlineData(0x61000004u, "Protocol2_txt#40")]  // request parameter error, before its type's group
        [InlineData(0x61010004u, "Protocol2_txt#99")]  // probe group
        [InlineData(0x61000007u, "")]                  // probe group, code not listed
        [InlineData(0x61000100u, "Other_txt#05")]      // type in no group
        public void ErrorCodeMapsToMessageID(uint uErrorCode, string strExpected)
        {
            // Several expected IDs, such as Protocol2_txt#36, are absent from the XML above, so
            // this mapping does not depend on the loaded list; an unlisted code gives "" and not
            // null.
            Assert.Equal(strExpected, NaviStudioErrorMessage.GetErrorMessageID(uErrorCode));
        }
    }
}
