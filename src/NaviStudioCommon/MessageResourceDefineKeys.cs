/// <summary>
/// MessageList.xml の Message 要素の属性名(Msg_ID と Text 以外)
/// </summary>
public static class MessageResourceDefineKeys
{
    public const string XMLAttributeMessageType = "MessageType";
    public const string XMLAttributeButtonType = "ButtonType";
    public const string XMLAttributeIsVariable = "IsVariable";
}
